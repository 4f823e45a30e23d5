/*
 * A quest row button: Init parents it under the list's clip panel at its row, Scroll shifts it
 * with the list, and a tap with no other button or message window holding input records QuestNo,
 * starts loading the battle's load-screen picture and asks the scene manager for the battle.
 */
using UnityEngine;
using Zalledex.dbsp;

/*
 * DbsQuestSelectがPrefabで生成したクエストボタンの制御
 * タップでそのクエストのバトルを始める
 */
public class DbsQuestClick : MonoBehaviour {
  public int PanelNo;
  public int QuestNo;

  /*  初期化関数
   *  行は90ずつ、ショップと同じ並び
   */
  public void Init(GameObject Clip_Panel, int Panelno, int Questno) {
    PanelNo = Panelno;
    QuestNo = Questno;

    transform.parent = Clip_Panel.transform;
    // Rows step 90 down from y 125, so row 0 sits at 125 and row 2 at -55.
    transform.localPosition = new Vector3(-10, 125 - (PanelNo * 90), 0);
    transform.localScale = new Vector3(1, 1, 1);
  }

  /*
   * スクロールさせる関数
   */
  public void Scroll(float offset) {
    float _NewPosY = 125 - (PanelNo * 90) + offset;

    // Rows outside the list area are moved off it, to y 600.
    if (_NewPosY > 125 + 75 || _NewPosY < 125 - 403) {
      _NewPosY = 600;
    }

    transform.localPosition = new Vector3(-10, _NewPosY, 0);
  }

  void OnClick() {
    DbsSceneMng s = DbsSceneMng.GetInstance();
    DbsCommonData d = DbsCommonData.GetInstance();
    if (!s.ButtonFlg && !s.MessageWindowFlg) {
      // ドラッグではなくタップのときだけ
      if (d.inputflag == 0 || d.MoveDistance <= 10.0f) {
        GameObject QuestScene = s.Collection2DAnchor.transform.FindChild("QuestScene").gameObject;
        QuestScene.GetComponent<DbsQuestSelect>().TexClear();
        GameObject obj = transform.FindChild("Background").gameObject;
        UISlicedSprite useTex = obj.GetComponent<UISlicedSprite>();
        useTex.spriteName = "quest__button_k";

        d.QuestNo = QuestNo;
        // ロード画面の絵を読み込む
        DbsFileLoadMng f = DbsFileLoadMng.GetInstance();
        f.StartCoroutine(f.ButtleLoadLoad());

        s.SetNextSceneNo(DbsSceneMng.SCENE_MODE.SCENE_BATTLE);
        // While this stays true, the check above skips every further tap on any quest row.
        s.ButtonFlg = true;
        DbsSoundManager.GetInstance().PlaySystemSE(0, 1.0f, false, 1.0f);
      }
    }
  }
}
