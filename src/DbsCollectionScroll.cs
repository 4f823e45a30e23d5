/*
 * Keeps the character buttons in step with the scroll bar on this object while no message window
 * is shown. A pending flick distance from common data is turned into a scroll bar change and then
 * consumed. Otherwise, while the mouse is held, the buttons are repositioned to match the bar's
 * current value.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsCollectionScroll : MonoBehaviour {

	public GameObject CollectionSelect;
	
	// スクロールバー移動、キャラ選択ボタンがそれに合わせて移動する
	void Update () {
        //メッセージウインドウが出ているときはは停止
        if(!DbsSceneMng.GetInstance().MessageWindowFlg)
        {
            DbsCommonData commonData = DbsCommonData.GetInstance();
            // フリックしたらその座標を保持していてスクロールバーに与える
            if ( commonData.MoveFlameDistance != 0 )
            {
                DbsCollectionSelect OnCollectionSelect = CollectionSelect.GetComponent<DbsCollectionSelect>();
                UIScrollBar ScrollBar = GetComponent<UIScrollBar>();

                // For example, with CollectionMax 10, Screen_Scale 1 and a flick of 30, this adds
                // 30 / (60 * 5) = 0.1. SetCollectionButton deactivates the Scroll Bar object when
                // there are five or fewer buttons.
                ScrollBar.scrollValue += 
                   commonData.MoveFlameDistance/(60 * (OnCollectionSelect.CollectionMax - 5) * commonData.Screen_Scale);

                // Zeroing it applies each flick only once.
                commonData.MoveFlameDistance = 0;

                OnCollectionSelect.ScrollCollectionButton(ScrollBar.scrollValue);
            }

            // 実際にあっているのかは不明だが、スクロールバーを弄ったらそれに合わせてキャラのボタンを移動させる
            else if (Input.GetMouseButton(0))
            {
                DbsCollectionSelect OnCollectionSelect = CollectionSelect.GetComponent<DbsCollectionSelect>();
                UIScrollBar ScrollBar = GetComponent<UIScrollBar>();
                OnCollectionSelect.ScrollCollectionButton(ScrollBar.scrollValue);
            }
        }

	}
}
