/*
 * Runs a 0.3 s highlight timer for each of six buttons: slots 0–3 are the level-up buttons, 4 is
 * ButtonOK and 5 is ButtonNo. SetButtonColor_WaiteTime shows the pressed sprite and starts the
 * timer, and ChkAnim reports whether it is still running. Update acts when a timer ends, so OK and
 * No take effect only after their highlight finishes.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsStatusView : MonoBehaviour {
	// 確認前
	public GameObject Button0 ;
	public GameObject Button1 ;
	public GameObject Button2 ;
	public GameObject Button3 ;
	public GameObject ButtonOK ;
	public GameObject ButtonNo ;
	
	/// <summary>
	/// A slot is idle exactly when its value is 0; Update clamps an expired timer to 0 so it stops.
	/// </summary>
	public float[] ButtonWaitUpdate = new float[ 6] ;

	public void InitScene()
	{
	}
	
	public void FreeScene()
	{
	}
	
	/*************************************************
	* 更新
	*************************************************/
	void Update()
	{
		for( int i = 0; i < 6; i++) {
			if( ButtonWaitUpdate[ i] != 0) {
				ButtonWaitUpdate[ i] -= Time.deltaTime ;
				if( ButtonWaitUpdate[ i] <= 0) {
					ButtonWaitUpdate[ i] = 0 ;
					
					DbsCommonData Dc = DbsCommonData.GetInstance() ;
					DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
					
					switch( i) {
					case 0:
						UISlicedSprite ButtonOff1 = Button0.GetComponent<UISlicedSprite>() ;
						ButtonOff1.spriteName = "status_up_off" ;
						break ;
					
					case 1:
						UISlicedSprite ButtonOff2 = Button1.GetComponent<UISlicedSprite>() ;
						ButtonOff2.spriteName = "status_up_off" ;
						break ;
					
					case 2:
						UISlicedSprite ButtonOff3 = Button2.GetComponent<UISlicedSprite>() ;
						ButtonOff3.spriteName = "status_up_off" ;
						break ;
					
					case 3:
						UISlicedSprite ButtonOff4 = Button3.GetComponent<UISlicedSprite>() ;
						ButtonOff4.spriteName = "status_up_off" ;
						break ;
					
					// OK adds every pending ability increase into StatusLevel, saves only if at
					// least one changed, and moves to the stage scene.
					case 4:
						int AddStatusChk = 0 ;
						for( int j = 0; j < 4; j++) {
							if( Dc.AddStatusLevel[ j] != 0) {
								Dc.StatusLevel[ j] += Dc.AddStatusLevel[ j] ;
								Dc.AddStatusLevel[ j] = 0 ;
								AddStatusChk = 1 ;
							}
						}
						if( AddStatusChk != 0) {
							Dc.Save() ;
						}
			                    
						DbsSceneMng.GetInstance().SetNextSceneNo( DbsSceneMng.SCENE_MODE.SCENE_STAGE) ;
						break ;
					
					// No restores its sprite, discards the pending increases and redraws the view,
					// mode 0 in the status scene and 1 elsewhere.
					case 5:
						UISlicedSprite ButtonNoObj = ButtonNo.GetComponent<UISlicedSprite>() ;
						ButtonNoObj.spriteName = "hanyou_yarinaosu_off" ;
						
						for( int j = 0; j < 4; j++) {
							Dc.AddStatusLevel[ j] = 0 ;
						}
						
						if( Sm.NowScene == DbsSceneMng.SCENE_MODE.SCENE_STATUS) {
							Sm.StatusViewSeting( 0) ;
						}else{
							Sm.StatusViewSeting( 1) ;
						}
						break ;
					}
				}
			}
		}
	}
	
	
	/*************************************************
	*
	*************************************************/
	public void SetButtonColor_WaiteTime( int SetNo)
	{
		switch( SetNo) {
		case 0:
			UISlicedSprite ButtonMsg1 = Button0.GetComponent<UISlicedSprite>() ;
			ButtonMsg1.spriteName = "status_up_on" ;
			break ;
		
		case 1:
			UISlicedSprite ButtonMsg2 = Button1.GetComponent<UISlicedSprite>() ;
			ButtonMsg2.spriteName = "status_up_on" ;
			break ;
		
		case 2:
			UISlicedSprite ButtonMsg3 = Button2.GetComponent<UISlicedSprite>() ;
			ButtonMsg3.spriteName = "status_up_on" ;
			break ;
		
		case 3:
			UISlicedSprite ButtonMsg4 = Button3.GetComponent<UISlicedSprite>() ;
			ButtonMsg4.spriteName = "status_up_on" ;
			break ;
		
		case 4:
			UISlicedSprite ButtonOK2 = ButtonOK.GetComponent<UISlicedSprite>() ;
			ButtonOK2.spriteName = "hanyou_korede_on" ;
			break ;
		
		case 5:
			UISlicedSprite ButtonNo2 = ButtonNo.GetComponent<UISlicedSprite>() ;
			ButtonNo2.spriteName = "hanyou_yarinaosu_on" ;
			break ;
		}
		// A repeat call restarts the wait at 0.3 s; SetNo must be 0–5 to index the six slots.
		ButtonWaitUpdate[ SetNo] = 0.3f ;
	}
	
	/// <summary>
	/// True while the slot's timer runs; click handlers use it to ignore repeat clicks.
	/// </summary>
	public bool ChkAnim( int SetNo)
	{
		if( ButtonWaitUpdate[ SetNo] == 0) {
			return false ;
		}
		return true ;
	}
	
}
