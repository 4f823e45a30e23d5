/*
 * Tracks a single-pointer drag each frame in the stage, shop, collection and collection-select
 * scenes, sharing its state through the DbsCommonData singleton. A press starts tracking with
 * inputflag 1. Each later frame tests the pointer against a per-scene rectangle set in 1024×576
 * layout units and mapped onto the screen. Leaving the rectangle cancels tracking; staying inside
 * sums vertical movement and records a signed angle. Release sets inputflag 2 with the distance
 * and angle from press to release.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsOnFlickChk : MonoBehaviour {

	// タッチ位置を記録
	private Vector2 inputPosition;

	// タッチ終了位置を記録
	private Vector2 outputPosition;

	// 手のひら位置
	private Vector2 OldPosition;
	private Vector2 NewPosition;

	void Update () {
		DbsSceneMng mng = DbsSceneMng.GetInstance();
		DbsCommonData commonData = DbsCommonData.GetInstance();
		if ((mng != null) && (commonData != null)) {
			if(mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_STAGE ||
			   mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_SHOP ||
			   mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_COLLECTION ||
			   mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_GETCOLLECTIONSELECT){
				// Runs before the tracking block, so on the press frame OldPosition equals
				// NewPosition and the first delta is zero.
				if(Input.GetMouseButtonDown(0))
				{
					inputPosition = (Vector2)Input.mousePosition;
					NewPosition = (Vector2)Input.mousePosition;
					commonData.MoveFlameDistance = 0.0f;
					commonData.inputflag = 1;
					commonData.MoveDistance = 0.0f;
				}
				if(commonData.inputflag == 1){
					OldPosition = NewPosition;
					NewPosition = (Vector2)(Input.mousePosition);
					float OnFlickStart_x = 0;
					float OnFlickStart_y = 0;
					float OnFlickEnd_x = 1024.0f;
					// Defaults cover the whole layout; the branches below narrow it by scene and
					// by QuestSelectChk.
					float OnFlickEnd_y = 576.0f;
					// ステージのクエスト一覧部分か永続化ショップだったら
					if(mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_STAGE && commonData.QuestSelectChk == 0){
						OnFlickStart_y = 110.0f;
						OnFlickEnd_y = 428.0f;
					}else 
					if(mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_STAGE && commonData.QuestSelectChk == 1){
						OnFlickStart_x = 217.0f;
						OnFlickEnd_x = 770.0f;
						OnFlickStart_y = 10.0f;
						OnFlickEnd_y = 560.0f;
					}else
					if(mng.NowScene == DbsSceneMng.SCENE_MODE.SCENE_SHOP){
						OnFlickStart_x = 217.0f;
						OnFlickEnd_x = 770.0f;
						OnFlickStart_y = 110.0f;
						OnFlickEnd_y = 428.0f;
					}else
					{
						OnFlickEnd_x = 341.0f;
						OnFlickStart_y = 134.0f;
						OnFlickEnd_y = 507.0f;
					}
					// Maps layout units to pixels: with ScreenX_Start 40 and Screen_Scale 1.5, the
					// shop's left edge 217 becomes 365.5.
					OnFlickStart_x = commonData.ScreenX_Start + OnFlickStart_x * commonData.Screen_Scale;
					OnFlickStart_y = commonData.ScreenY_Start + OnFlickStart_y * commonData.Screen_Scale;
					OnFlickEnd_x = commonData.ScreenX_Start + OnFlickEnd_x * commonData.Screen_Scale;
					OnFlickEnd_y = commonData.ScreenY_Start + OnFlickEnd_y * commonData.Screen_Scale;
					if(NewPosition.x < OnFlickStart_x || NewPosition.x > OnFlickEnd_x ||
					   NewPosition.y < OnFlickStart_y || NewPosition.y > OnFlickEnd_y){
						commonData.inputflag = 0;
						commonData.MoveDistance = 0.0f;
						commonData.MoveFlameDistance = 0.0f;
					}else
					{
						commonData.MoveDirection = Vector2.Distance(OldPosition, NewPosition);
						commonData.MoveFlameDistance += (NewPosition.y - OldPosition.y);

						Vector2 Uvec = new Vector2(1.0f,0.0f);
						Vector2 NewVec = NewPosition - OldPosition;
						commonData.MoveDirection = Vector2.Angle(Uvec,NewVec);
						// Vector2.Angle gives 0 to 180 without sign, so downward movement is
						// negated for a range of −180 to 180; a delta of (0,−50) yields −90.
						if(NewVec.y < 0.0f){
							commonData.MoveDirection *= -1;
						}
					}
				}
				if(commonData.inputflag != 0){
					if(Input.GetMouseButtonUp(0))
					{
						// This component leaves the flag at 2 until the next press, or until a
						// scene outside the four listed resets it.
						commonData.inputflag = 2;
						outputPosition = (Vector2)Input.mousePosition;
		
						// 距離を求める
						commonData.MoveDistance = Vector2.Distance(inputPosition, outputPosition);
						Vector2 Uvec = new Vector2(1.0f,0.0f);
						Vector2 NewVec = outputPosition - inputPosition;
						commonData.MoveDirection = Vector2.Angle(Uvec,NewVec);
						if(NewVec.y < 0.0f){
							commonData.MoveDirection *= -1;
						}
						commonData.MoveFlameDistance = 0.0f;
					}
				}
			}else{
				commonData.inputflag = 0;
				commonData.MoveDistance = 0.0f;
				commonData.MoveFlameDistance = 0.0f;
			}
		}
	}
}
