/*
 * Drives the quest list's scroll bar each frame with a coasting effect. A nonzero
 * DbsCommonData.MoveFlameDistance sets the distance for this frame, and without new input that
 * distance decays. The resulting scroll value is passed to DbsQuestSelect.ScrollQuestButton.
 * Nothing runs while a message window is open.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsQuestScroll : MonoBehaviour {
  //クエスト
  public GameObject QuestSelect;

  //惰性のために必要
  public float FlameDistance;

  void Update() {
    DbsCommonData d = DbsCommonData.GetInstance();
    DbsSceneMng s = DbsSceneMng.GetInstance();

    if (s.MessageWindowFlg) {
      return ;
    }
    //惰性判定
    if (d.MoveFlameDistance != 0) {
      FlameDistance = d.MoveFlameDistance;
    } else {
      // Without new input the distance shrinks by a factor of 1.1 each frame, e.g. 11 then 10 then
      // about 9.09, so the list keeps gliding after release and slows down.
      FlameDistance = FlameDistance / 1.1f;
    }

    if (FlameDistance != 0) {
      //DbsQuestSelectスクリプトを取得して呼び出す
      DbsQuestSelect q = QuestSelect.GetComponent<DbsQuestSelect>();
      UIScrollBar sb = GetComponent<UIScrollBar>();
      //PCとAndroidで100％になる位置を指定
      sb.scrollValue += FlameDistance / ((90 * (q.QuestMax - 4) - 40) * d.Screen_Scale);
      // Consume the input so that the next frame decays the distance instead of applying it again.
      d.MoveFlameDistance = 0;
      q.ScrollQuestButton(sb.scrollValue);
    //ドラッグしてるなら
    } else if (Input.GetMouseButton(0)) {
      // While held with no coasting, the bar's own value is applied again, so dragging the bar
      // itself moves the buttons.
      DbsQuestSelect q = QuestSelect.GetComponent<DbsQuestSelect>();
      UIScrollBar sb = GetComponent<UIScrollBar>();
      q.ScrollQuestButton(sb.scrollValue);
    }
  }
}
