/*
 * Builds and scrolls the quest buttons for the current stage. InitScene calls SetQuestButton,
 * which creates one prefab per open quest of DbsCommonData.StageNo, stores it in QuestList and
 * counts the buttons in QuestMax. InitScene then shows the scroll bar only for five or more
 * buttons, sets the stage label and the Return button, and clears the shared drag and coasting
 * values. ScrollQuestButton turns a scroll value into a pixel offset for every button;
 * DbsQuestScroll calls it each frame. FreeScene destroys the buttons and resets the same shared
 * state.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsQuestSelect : MonoBehaviour {

  //プレハブ
  public GameObject Prefab_Quest;
  public GameObject Clip_Panel;

  //クエストのおおきさ
  public int QuestMax;

  //クエストリストの確保
  GameObject[] QuestList = new GameObject[DbsDataHeader.QUEST_MAX];

  public void InitScene() {
    Clip_Panel.SetActiveRecursively(true);

    //クエストのボタンをリストに登録、表示
    SetQuestButton();

    GameObject scrollbar;
    scrollbar = transform.FindChild("Scroll Bar").gameObject;
    //エリアのクエストが５こ以下ならスクロールを表示させないで終了
    if (QuestMax < 5) {
      scrollbar.SetActiveRecursively(false);
    //エリアのクエストが５こ以上ならスクロールを表示
    } else {
      scrollbar.SetActiveRecursively(true);
    }

    //セーブ先の地名
    GameObject obj = transform.FindChild("Label").gameObject;
    UILabel uLabel = obj.GetComponent<UILabel>();
    DbsCommonData d = DbsCommonData.GetInstance();
    uLabel.text = d.StageName[d.StageNo];

    DbsSceneMng s = DbsSceneMng.GetInstance();

    //ここはリスクあるぜ
    GameObject MenuScene = s.Collection2DAnchor.transform.FindChild("MenuScene").gameObject;
    GameObject Return = MenuScene.transform.FindChild("Return").gameObject;
    GameObject BackGround = Return.transform.FindChild("Background").gameObject;
    UISlicedSprite useTex = BackGround.GetComponent<UISlicedSprite>();
    useTex.spriteName = "hanyou_button06_off";
    Return.transform.localPosition = new Vector3(-418, -228, 0);

    //惰性も０にする
    GameObject Qs = transform.FindChild("Scroll Bar").gameObject;
    DbsQuestScroll  QuestScroll = Qs.GetComponent<DbsQuestScroll >();
    // Stop any coasting left over from the previous visit so the new list does not drift when it
    // opens.
    QuestScroll.FlameDistance = 0;

    //実機の感度設定（タップしておいて画面外に出してもスクロールしない
    d.inputflag = 0;
    d.MoveDistance = 0;
    d.MoveFlameDistance = 0;
  }

  /*
   * クエストボタンのリスト作成、表示させる
   */
  public void SetQuestButton() {
    DbsCommonData d = DbsCommonData.GetInstance();

    // Reset before counting; inside the loop it also serves as the next free slot index.
    QuestMax = 0;
    for (int i = 0; i < DbsDataHeader.QUEST_MAX; i++) {
      //クエストがステージと一致しているなら
      if (d.ProgressQuestData[i].Stage == d.StageNo &&
          d.QuestOpen[i] != 0) {
        //プレハブのインスタンス化
        QuestList[QuestMax] = Instantiate(Prefab_Quest) as GameObject;
        //初期化
        DbsQuestClick q = QuestList[QuestMax].GetComponent<DbsQuestClick>();
        // Passes the current QuestMax as the button's row index, together with the quest's local
        // number.
        q.Init(Clip_Panel, QuestMax, d.ProgressQuestData[i].QuestLocal);

        //クリア表示
        if (d.QuestOpen[i] >= 2) {
          GameObject obj =  QuestList[QuestMax].transform.FindChild("Clear").gameObject;
          obj.active = false;
        }

        //ラベル表示
        GameObject obj2 = QuestList[QuestMax].transform.FindChild("Label").gameObject;
        UILabel uLabel = obj2.GetComponent<UILabel>();
        uLabel.text = d.QuestName[i];
        // After the loop, QuestCondition holds the name of the last quest listed.
        d.QuestCondition = uLabel.text;

        //Icon表示
        GameObject obj3 = QuestList[QuestMax].transform.FindChild("Icon").gameObject;
        UISlicedSprite useTex = obj3.GetComponent<UISlicedSprite>();

        // Stage 0 always uses one fixed icon. An enemy value of 255 picks a per-stage icon from
        // IconTbl. Otherwise the enemy number divided by 3 indexes IconTbl2, so enemies 0 to 2
        // share entry 0 and enemies 3 to 5 share entry 1.
        if (d.StageNo == 0) {
          useTex.spriteName = "shop_icon07a";

        //序盤じゃないけど、その敵と戦うことがない
        } else if (d.ProgressQuestData[i].QuestEnemy == 255) {
          useTex.spriteName = "shop_icon0"+DbsDataHeader.IconTbl[d.StageNo];
        } else {
          useTex.spriteName = "shop_icon_"+DbsDataHeader.IconTbl2[(d.ProgressQuestData[i].QuestEnemy/3)];
        }

        QuestMax += 1;
      }
    }

    /*
     * DbsQuestScrollスクリプト取得
     * ScrollQuestButton関数を使うことでクリップパネルを使用した
     * スクロール表示が動き出す
     */
    GameObject Ss = transform.FindChild("Scroll Bar").gameObject;
    DbsQuestScroll QuestScroll = Ss.GetComponent<DbsQuestScroll>();

    //UIScrollBarスクリプト取得
    //scrollValueの値を使用する
    UIScrollBar sb = QuestScroll.GetComponent<UIScrollBar>();
    // Apply the bar's current value so the new buttons are placed at the bar's position right
    // away.
    ScrollQuestButton(sb.scrollValue);
  }

  /*
   * Sceneから離れる時に呼ばれる関数
   */
  public void FreeScene() {
    //去るときもきちんと消すのよ
    GameObject Qs = transform.FindChild("Scroll Bar").gameObject;
    DbsQuestScroll QuestScroll = Qs.GetComponent<DbsQuestScroll>();
    QuestScroll.FlameDistance = 0;
    // Only the first QuestMax slots hold live buttons.
    for (int i = 0; i < QuestMax; i++) {
      Destroy(QuestList[i]);
    }

    QuestMax = 0;
    Clip_Panel.SetActiveRecursively(false);
    DbsCommonData d = DbsCommonData.GetInstance();
    d.QuestSelectChk = 0;
    d.inputflag = 0;
    d.MoveDistance = 0;
    d.MoveFlameDistance = 0;
  }

  /*
   * Quest_List内のクエストボタンGameobjectをスクロールさせる
   */
  public void ScrollQuestButton(float Offset) {
    // With fewer than five buttons, the positions set by DbsQuestClick.Init stay unchanged.
    if (QuestMax >= 5) {
      /*
       * PCとAndroidの値を統一
       * 100％になるトップの位置はオフセット
       */
      float ofset = (90 * (QuestMax - 4) - 40) * Offset;

      for (int i = 0; i < QuestMax; i++) {
        DbsQuestClick q = QuestList[i].GetComponent<DbsQuestClick>();
        q.Scroll(ofset);
      }
    }
  }

  /// <summary>
  /// Stops coasting and resets every button's background to the plain sprite.
  /// </summary>
  public void TexClear() {
    GameObject Qs = transform.FindChild("Scroll Bar").gameObject;
    DbsQuestScroll QuestScroll = Qs.GetComponent<DbsQuestScroll>();
    QuestScroll.FlameDistance = 0;
    for (int i = 0; i < QuestMax; i++) {
      GameObject obj = QuestList[i].transform.FindChild("Background").gameObject;
      UISlicedSprite useTex = obj.GetComponent<UISlicedSprite>();
      useTex.spriteName = "shop_button_n";
    }
  }
}
