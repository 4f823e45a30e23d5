/*
 * Each instance is one button in the collection list. Init parents it under the clip panel and
 * places it in a 60-unit slot. Scroll shifts that slot by the list offset and parks rows that
 * leave the visible band. ChangeTexture styles the button from the shared selection. OnClick
 * changes the selection, refreshes the text panel and 3D model, and then has the collection scene
 * restyle the list.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsCollectionClick : MonoBehaviour {

    public int PanelNo;				// パネルオブジェクトの番号 0-13
    public int CollectionNo;		// 図鑑の番号 0-13

	// 初期化処理
    public void Init(GameObject Clip_Panel, int Panelno ,int Collectionno ) {
        //Panelオブジェクトの番号、図鑑内容番号をセット
        PanelNo = Panelno;
        CollectionNo = Collectionno;

		transform.parent = Clip_Panel.transform;	//親子関係の作成
		// Slot 0 sits at y=160 and each later panel is 60 lower, so PanelNo 3 gives y = 160 - 180
		// = -20.
		transform.localPosition = new Vector3(-330, 160 - (PanelNo * 60), -2);	// 1パネル目の場所にセット
		transform.localScale = new Vector3(1,1,1);	//スケール修正
		ChangeTexture();				//テクスチャを修正
	}

	//Scroll処理
	public void Scroll(float offset) {
		// With offset 0 this is the Init position. For PanelNo 6 and offset 50, y = 160 - 360 + 50
		// = -150, which is below -142, so the row is moved to y=600.
		float tmpy = 160 - (PanelNo * 60) + offset;
		//画面外判定
		if(tmpy > 214){
		 tmpy = 600;				//画面外のパネルを隠す(x=600)
		}else if(tmpy < -142){
		 tmpy = 600;				//画面外のパネルを隠す(x=600)
		}
		transform.localPosition = new Vector3(-330,tmpy, -2);
	}

	// 図鑑リストのテクスチャを状況に応じて反映
    public void ChangeTexture() {
        DbsCommonData commondata = DbsCommonData.GetInstance();

        GameObject eventObj   = transform.FindChild("Background").gameObject;           // 修正メッセージのオブジェクト作成
        UISlicedSprite slice  = eventObj.GetComponent<UISlicedSprite>();                 // 指定したオブジェクトのメッセージ取得

        GameObject eventObj2  = transform.FindChild("Label").gameObject;    // 修正メッセージのオブジェクト作成
        UILabel label         = eventObj2.GetComponent<UILabel>();          // 指定したオブジェクトのメッセージ取得

        // An entry equal to COLLECTION_MAX is the placeholder row: it gets its own sprite and
        // size, its label is hidden, and CollectionName is not read for it.
        if(CollectionNo == DbsDataHeader.COLLECTION_MAX){
            slice.spriteName = "collection_button_qu";
            eventObj2.active = false;//表示False処理
            
            slice.transform.localScale=new Vector3(221,44,1);
        }    else {
            // 選択中のリストならテクスチャ変更
            if(commondata.CollectionSelectNo == CollectionNo) {
                slice.spriteName = "collection_button_on";
            } else {
                slice.spriteName = "collection_button_off";
            }

            eventObj2.active = true;//表示True処理

            // 名前変更
            label.text = commondata.CollectionName[CollectionNo];
        }
    }

	// ボタンをクリックした時 図鑑の表示内容を変更
	void OnClick() {
		DbsSceneMng sceneClass   = DbsSceneMng.GetInstance();
        if(sceneClass.ButtonFlg == false && !DbsSceneMng.GetInstance().MessageWindowFlg) {
	        // game.dataクラスを取得し操作
	        DbsCommonData commonClass = DbsCommonData.GetInstance();

			// Clicks on the entry that is already selected are ignored, and so are clicks when
			// MoveDistance is above 10.
			if(commonClass.CollectionSelectNo != (byte)CollectionNo && commonClass.MoveDistance <= 10)
			{
	
                // 選択中の図鑑番号を選択したリストの番号に修正
                commonClass.CollectionSelectNo = (byte)CollectionNo;
                // 共通のテキスト文設定
                DbsCollection2d collect2d = sceneClass.PanelCollection.GetComponent<DbsCollection2d>();
                collect2d.Setfont(commonClass.CollectionSelectNo);
                // 3Dキャラ 設定
                DbsCollectionRoll collectroll = sceneClass.Collection3D.GetComponent<DbsCollectionRoll>();
                // The COLLECTION_MAX placeholder has no character, so the 3D model is freed
                // instead.
                if(commonClass.CollectionSelectNo < DbsDataHeader.COLLECTION_MAX){
                    collectroll.SetChar(commonClass.CollectionSelectNo);
                }      else {
                    collectroll.FreeChar();
                }

	            // リストの番号(ボタンが押された番号)をセットし変更
                GameObject eventObj2  = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/CollectionScene");			    // コレクションシーン
		        DbsCollectionSelect collecSel    = eventObj2.GetComponent<DbsCollectionSelect>();                                             // 情報を持っているスクリプト
                collecSel.ListTexChange();                                                                                                    // 再設定処理
				
				//ボタンのアニメーション(リスト選択時のみ)
				AnimationState ani = animation["Collection_Buuton_anm1"];
				// Rewinding to time 0 makes each new click replay the animation from the start.
				ani.time = 0;
		        animation.Play("Collection_Buuton_anm1");

                // SEを再生
                DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSoundInfo.ESystemSE.SE_SYS_SELECT, 1.0f, false, 1.0f);
			}

		}
	}


}
