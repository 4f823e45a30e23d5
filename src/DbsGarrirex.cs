using UnityEngine;

/// <summary>
/// First logo splash; it sets up sound data and moves on to JALRIVIA after ViewTime seconds, or on
/// tap.
/// </summary>
public class DbsGarrirex: MonoBehaviour {
float TimeCount = 0.0f;		// Viewタイム計算用
	private bool ChangeScene = false;  	// 次のシーンに遷移したかどうか

	public float ViewTime = 2.5f;		// 表示時間
	public void InitScene(){
		DbsSceneMng DBSceneMng = DbsSceneMng.GetInstance();
		UISlicedSprite slice = DBSceneMng.WindowBlack.GetComponent<UISlicedSprite>();	//Window背景
		// The black window is made opaque white.
		slice.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		
        DbsCommonData commondata = DbsCommonData.GetInstance();	// ステージデータグローバル
        // Sound data is set before the fade so later scenes find it ready.
        commondata.SetSoundData(0);	// 効果音等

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
	            DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_JALRIVIA);
            	ChangeScene = true;
        	}
		}
	}

	void OnClick() {
		// Taps in the first 1.5 seconds are ignored.
		if(!(ChangeScene)&&(TimeCount > 1.5f)){
			        DbsSceneMng.GetInstance().SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_JALRIVIA);
			        ChangeScene = true;
        	}
	}

}
