/*
 * Coasting scroll for the character buttons. A nonzero MoveFlameDistance sets the distance, which
 * otherwise decays by a factor of 1.1 each frame, and the scroll value goes to
 * DbsSelectCollectionSelect.ScrollCollectionButton. Unlike the quest and shop scrolls, it keeps
 * running while a message window is open.
 */
using UnityEngine;

/*
 * ボタンの表示位置を更新するスクリプト
 */
public class DbsSelectCollectionScroll : MonoBehaviour {
  /*
   * SelectCollectionSelectのオブジェクト
   */
  public GameObject SelectCollectionSelect;

  /*
   * 惰性用
   */
  float FlameDistance;

  /*
   * 毎フレーム更新中
   */
  void Update () {
    DbsCommonData d = DbsCommonData.GetInstance();
    /*
     * 惰性の処理
     */
    if (d.MoveFlameDistance != 0) {
      FlameDistance = d.MoveFlameDistance;
    } else {
      FlameDistance = FlameDistance / 1.1f;
    }

    if (FlameDistance != 0) {
      DbsSelectCollectionSelect scs = SelectCollectionSelect.GetComponent<DbsSelectCollectionSelect>();
      UIScrollBar sb = GetComponent<UIScrollBar>();
      // The divisor is 60 per row beyond five, matching ScrollCollectionButton; 8 characters at
      // Screen_Scale 1 give 180.
      sb.scrollValue += FlameDistance / (60 * (d.CollectionGetMax -  5) * d.Screen_Scale);
      d.MoveFlameDistance = 0;
      scs.ScrollCollectionButton(sb.scrollValue);
    /*
     * 一定量押されてたら毎フレーム呼び続ける
     */
    } else if (Input.GetMouseButton(0)) {
      DbsSelectCollectionSelect scs = SelectCollectionSelect.GetComponent<DbsSelectCollectionSelect>();
      UIScrollBar sb = GetComponent<UIScrollBar>();
      scs.ScrollCollectionButton(sb.scrollValue);
    }
  }
}
