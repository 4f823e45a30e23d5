/*
 * Coasting scroll for the shop list, using the same scheme as the quest list. It is skipped while
 * a message window is open. A nonzero MoveFlameDistance sets the distance, which otherwise decays
 * by a factor of 1.1 each frame, and the resulting scroll value goes to
 * DbsShopSelect.ScrollShopButton.
 */
using UnityEngine;
using Zalledex.dbsp;

/*
 * ボタンの表示位置を更新するスクリプト
 */
public class DbsShopScroll : MonoBehaviour {

  /*
   * ShopSelectのオブジェクト
   */
  public GameObject ShopSelect;

  /*
   * 惰性用
   */
  float FlameDistance;

  /*
   * 毎フレーム更新中
   */
  void Update () {
    DbsCommonData d = DbsCommonData.GetInstance();

    //何か処理しているなら、惰性をなしにして終了
    if (DbsSceneMng.GetInstance().MessageWindowFlg) {
      return ;
    }

    /*
     * 惰性の処理
     */
    if (d.MoveFlameDistance != 0) {
      FlameDistance = d.MoveFlameDistance;
    } else {
      FlameDistance = FlameDistance / 1.1f;
    }

    if (FlameDistance != 0) {
      //ボタンオブジェクトごとスクロール
      DbsShopSelect ss = ShopSelect.GetComponent<DbsShopSelect>();

      UIScrollBar sb = GetComponent<UIScrollBar>();
      //PC向けにスクロールバーの値をスクロールを連動する
      sb.scrollValue += FlameDistance / ((90*(ss.ShopMax - 4) - 40) * d.Screen_Scale);
      d.MoveFlameDistance = 0;

      ss.ScrollShopButton(sb.scrollValue);

    /*
     * 一定量押されてたら毎フレーム呼び続ける
     */
    } else if (Input.GetMouseButton(0)) {
      //ボタンオブジェクトごとスクロール
      DbsShopSelect ss = ShopSelect.GetComponent<DbsShopSelect>();

      UIScrollBar sb = GetComponent<UIScrollBar>();

      // While held with no coasting, the bar's own value is applied again, so dragging the bar
      // itself moves the buttons.
      ss.ScrollShopButton(sb.scrollValue);
    }
  }
}
