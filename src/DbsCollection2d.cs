/*
 * Fills a collection panel's text: the child Label gets the entry's message, and Label1 to Label3
 * get the three strings at indices No*3 to No*3+2 of CollectionSpecial, so No = 2 reads indices 6,
 * 7 and 8.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsCollection2d : MonoBehaviour {

	// 表示メッセージのセット
	public void Setfont(int No)
	{
		GameObject eventObj 	  = transform.FindChild("Label"   ).gameObject;	// 表示メッセージのオブジェクト作成
        DbsCommonData commonClass = DbsCommonData.GetInstance();                // 各シーンで持つデータ情報グローバルクラス
		UILabel UIlabel 		  = eventObj.GetComponent<UILabel>();			// 指定したオブジェクトのメッセージ取得


		UIlabel.text = commonClass.CollectionMess[No];

        for(int i = 0;i < 3;i++) {
			GameObject eventObj2 		= transform.FindChild("Label"+(i+1)).gameObject;	// 表示メッセージのオブジェクト作成
			UILabel UIlabel2 			= eventObj2.GetComponent<UILabel>();			// 指定したオブジェクトのメッセージ取得
			UIlabel2.text = commonClass.CollectionSpecial[No*3+i];
        }
	}
}
