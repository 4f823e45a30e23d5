/*
 * Turns a click into a scene-change request, with back-button handling when Specialflg is 2.
 * Nothing runs while a button press, message window or store purchase is pending. A back press
 * first closes an open quest list and stops there. Otherwise it places the Return button for the
 * current scene and falls through to the change, which targets SCENE_STATUS from the special-set
 * scene and NextProgressNo elsewhere.
 */
using UnityEngine;

public class DbsClickSceneChangeReq : MonoBehaviour {

	/// <summary>
	/// Only the value 2 enables the back-button branch; any other value goes straight to the scene
	/// change.
	/// </summary>
	public int Specialflg;
	public DbsSceneMng.SCENE_MODE NextProgressNo = DbsSceneMng.SCENE_MODE.SCENE_BATTLE;

	
	void OnClick () {
		DbsCommonData		CommonData		= DbsCommonData.GetInstance();
		DbsSceneMng 		SceneMng		= DbsSceneMng.GetInstance();
		DbsStoreMng			StoreMng		= DbsStoreMng.GetInstance();
		
		//スペシャル種目選択画面で戻るが押されたら
		if(SceneMng.ButtonFlg == false
			&& SceneMng.MessageWindowFlg == false
			&& StoreMng.BuyWaitFlg == false
			&& Specialflg == 2
		  ) {
			GameObject BackMenuController = SceneMng.Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
			
			GameObject MenureturnPanel		=BackMenuController.transform.FindChild("Return").gameObject;
			GameObject MenureturnBG			= MenureturnPanel.transform.FindChild("Background").gameObject;
			UISlicedSprite BackUISlicedSprite		= MenureturnBG.GetComponent<UISlicedSprite>();
			
			// With the quest list open, the back press only closes it and restores stage select;
			// the return skips the scene change below.
			if(CommonData.QuestSelectChk == 1) {
				MenureturnPanel.SetActiveRecursively(false);
				GameObject squest = SceneMng.Collection2DAnchor.transform.FindChild("QuestScene").gameObject;
				DbsQuestSelect squestStory = squest.GetComponent<DbsQuestSelect>();
				squestStory.FreeScene();
				squest.SetActiveRecursively(false);
				CommonData.QuestSelectChk = 0;
				SceneMng.HelpMessageSet((int)DbsSceneMng.SCENE_MODE.SCENE_STAGE); 
				BackUISlicedSprite.spriteName = "hanyou_button06_off";
				MenureturnPanel.transform.localPosition = new Vector3(-418f, -228f, 0);
				GameObject StageSelectScene = SceneMng.ProgressPanel.transform.FindChild("StageSelectScene").gameObject;
				// Rewinding to time 0 before Play restarts the animation from its first frame.
				AnimationState anm1 = StageSelectScene.animation["StageSelectScene_anm1"];
				anm1.time = 0;
				StageSelectScene.animation.Play("StageSelectScene_anm1");
				DbsSoundManager.GetInstance().PlaySystemSE(0, 1.0f, false, 1.0f);
				return;
			} else {
				if(SceneMng.NowScene==DbsSceneMng.SCENE_MODE.SCENE_RESULT){
					BackUISlicedSprite.spriteName = "hanyou_button07_on";
					MenureturnPanel.transform.localPosition = new Vector3(418f, -228f, 0);
				}else{
					BackUISlicedSprite.spriteName = "hanyou_button06_on";
					MenureturnPanel.transform.localPosition = new Vector3(-418f, -228f, 0);
				}
			}
		}
		
		//確認してから次に移動
		if(SceneMng.ButtonFlg == false
			&& SceneMng.MessageWindowFlg == false
			&& StoreMng.BuyWaitFlg == false
		  ) {
			// Counts the click as a tap only when input is idle or the pointer moved at most 10
			// units; a move of 12 counts as a drag and is ignored.
			if(CommonData.inputflag==0 || CommonData.MoveDistance<=10f){
				//次のシーンを設定して
	            if(SceneMng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_SPECIALSET)
	            {
	            	DbsSceneMng.GetInstance ().SetNextSceneNo (DbsSceneMng.SCENE_MODE.SCENE_STATUS);
	            }
	            else
	            {
					DbsSceneMng.GetInstance().SetNextSceneNo( NextProgressNo );
	            }
				// Setting ButtonFlg makes both guards above reject later clicks until it is
				// cleared elsewhere.
				SceneMng.ButtonFlg = true;
				DbsSoundManager.GetInstance().PlaySystemSE(0, 1.0f, false, 1.0f);
			}
		}
	}
}
