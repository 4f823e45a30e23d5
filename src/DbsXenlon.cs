/*
 * Timed intro scene: after the fade-in it plays its animation, plays system sound 11 at 4 s and
 * requests the collection-select scene at 7 s. Flags make each of these happen once. Leaving the
 * scene starts the title BGM with no fade at half volume.
 */
using UnityEngine;

public class DbsXenlon : MonoBehaviour {
	private float TimeCount ;
	private bool WaveStart ;
	private bool NextStart ;
	
	
	/*************************************************
	*
	*************************************************/
	public void InitScene()
	{
		DbsSceneMng.GetInstance().FadeInSet( 5) ;
		
		TimeCount = 0 ;
		WaveStart = false ;
		NextStart = false ;
		
		
		AnimationState ast = animation[ "XenlonScene_anm"] ;
		ast.time = 0 ;
		animation.Play( "XenlonScene_anm") ;
	}
	
	public void FreeScene()
	{
		DbsSoundManager.GetInstance().PlayBGM( (int)DbsSoundInfo.EBGMSound.BGM_TIRTLE , DbsSoundStream.STOP_MODE.DEFAULT , 0.0f , 0.5f) ;
	}

	// Update is called once per frame
	void Update () {
		TimeCount += Time.deltaTime ;
		
		if( TimeCount >= 4) {
			if( WaveStart == false) {
				WaveStart = true ;
				DbsSoundManager.GetInstance().PlaySystemSE( 11) ;
			}
			if( TimeCount >= 7) {
				if( NextStart == false) {
					NextStart = true ;
					DbsSceneMng.GetInstance().SetNextSceneNo( DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT) ;
				}
			}
		}
	}
}
