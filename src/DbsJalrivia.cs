using UnityEngine;
using Zalledex.dbsp;
/// <summary>
/// Logo splash that moves on to the EVLAVAN scene after ViewTime seconds, or on tap.
/// </summary>
public class DbsJalrivia: MonoBehaviour {
	private float TimeCount = 0.0f;		// Viewタイム計算用
	private bool ChangeScene = false;  	// 次のシーンに遷移したかどうか

	public float ViewTime = 2.5f;		// 表示時間
	public void InitScene(){
		// Fades in over 2 seconds.
		DbsSceneMng.GetInstance().FadeInSet(2.0f);
		
	}
	
	/**
	 * プログレスシーン解放
	 */
	public void FreeScene(){

	}

	void Update(){

		if(!(ChangeScene)){
            // 経過時間加算
            TimeCount += Time.deltaTime;
            // 表示時間が経過したら次のシーンに遷移
	        if (TimeCount > ViewTime) {
	            DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_EVLAVAN);
            	// The flag stops the next scene from being requested again on later frames.
            	ChangeScene = true;
        	}
		}
	}

	void OnClick() {
			// Taps in the first second are ignored so the logo cannot be skipped at once.
			if(!(ChangeScene)&&(TimeCount > 1.0f)){

			        DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_EVLAVAN);
			        ChangeScene = true;
        	}
	}

}
