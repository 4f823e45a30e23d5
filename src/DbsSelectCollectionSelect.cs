/*
 * Sets up the character-collection choice screen. InitScene enables the panels, shows the first
 * listed character in 3D and builds one button per CollectionGetList entry through
 * SetCollectionButton. It then fills the six special-move buttons and the preview labels for the
 * selected character and shows a help message while its flag is unset. The scroll and click
 * scripts call ScrollCollectionButton and ListTexChange, which act on every button. FreeScene
 * destroys the buttons, hides the panels, sets GetColection for the selected character to 2 and
 * calls CountKillCard for it. It also clears the seven DragonBall slots and increases
 * DragonBallAllGetCount.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsSelectCollectionSelect : MonoBehaviour {

  //Prefabで生成するキャラボタンを指す
  public GameObject Prefab_Collection;
  public GameObject Clip_Panel;
  public GameObject PanelCollectionSelect;

  //キャラ数(csv内の最大値を代入する)
  public int CollectionMax = DbsDataHeader.COLLECTION_MAX;

  //プレハブで生成したキャラボタンはここ
  //csvから読み込んだの文字列
  public int[] CollectionNo;
  /// <summary>
  /// Built in SetCollectionButton with one slot per entry up to CollectionGetMax.
  /// </summary>
  GameObject[] SelectCollectionList;

  /*
   * 初期化関数
   */
  public void InitScene() {
    DbsCommonData d = DbsCommonData.GetInstance();
    DbsSceneMng s = DbsSceneMng.GetInstance();
    PanelCollectionSelect.SetActiveRecursively(true);
    s.Collection3D.SetActiveRecursively(true);
    Clip_Panel.SetActiveRecursively(true);


    //3Dキャラの準備を行うスクリプト内のメソッドを実行
    DbsCollectionRoll co = s.Collection3D.GetComponent<DbsCollectionRoll>();
    // Shows the first listed character, the same one SetCollectionButton selects.
    co.SetChar(d.CollectionGetList[0]);

    //ボタン準備を行うメソッドを実行
    SetCollectionButton();

    // Six special-move slots, Button0 to Button5, one for each KillCardGetFlg entry.
    for (int i = 0; i < 6; i++) {
      GameObject KillSet = transform.FindChild("KillSet").gameObject;
      GameObject Hissatsu = KillSet.transform.FindChild("Hissatu").gameObject;
      GameObject KillButton = Hissatsu.transform.FindChild("Button"+i).gameObject;
      GameObject BackGround = KillButton.transform.FindChild("Background").gameObject;
      UISlicedSprite useTex = BackGround.GetComponent<UISlicedSprite>();
      GameObject KillNoLabel = KillButton.transform.FindChild("Label").gameObject;
      UILabel uLabel = KillNoLabel.GetComponent<UILabel>();
      GameObject KillPowerLabel = KillButton.transform.FindChild("Label2").gameObject;
      UILabel uLabel2 = KillPowerLabel.GetComponent<UILabel>();

      //アイコン設定
      //その必殺を持ってるかを調べる
      if (d.KillCardGetFlg[i] == 0 ) {
        useTex.spriteName = DbsDataHeader.StatusIcon[6];
        KillNoLabel.active = false;
        KillPowerLabel.active = false;

      } else {
        useTex.spriteName = DbsDataHeader.StatusIcon[i];
        KillNoLabel.active = true;
        uLabel.text = ""+d.KillCardGetFlg[i];
        KillPowerLabel.active = true;
        // A value of n reads SpecialData entry top + 10 * i + n - 1, e.g. slot 1 with value 2
        // reads top + 11.
        uLabel2.text = ""+d.SpecialData[DbsDataHeader.SPECRAL_PLAYER_TOP+(i * 10)+(d.KillCardGetFlg[i]-1)].UsePower;
      }
    }

    /*
     * 　スペシャル画像表示
     */
    GameObject CS = UnityEngine.GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Background");
    UISprite CollectionUISprite = CS.GetComponent<UISprite>();
    CollectionUISprite.spriteName = "status_hissatu_kyara" + (d.CollectionData[(int)d.SelectCollectionGet].GetSpecial+1);
    CollectionUISprite.MakePixelPerfect();

    DbsSceneMng.GetInstance().FadeInSet(5.0f);

    /*
     * ラベルの設定
     * サンプルだから名前を入れるだけだけど
     * 初期化か更新をするときに設定する
     */
    GameObject CS2 = UnityEngine.GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Label2");
    UILabel CollectionLabel = CS2.GetComponent<UILabel>();
    // Computes the same label values as DbsSelectCollectionClick.OnClick, here for the selection
    // made in SetCollectionButton.
    CollectionLabel.text = ""+d.SpecialData[DbsDataHeader.SPECRAL_PLAYER_TOP+(d.CollectionData[(int)d.SelectCollectionGet].GetSpecial * 10)+d.KillCardGetFlg[(int)d.CollectionData[(int)d.SelectCollectionGet].GetSpecial]].UsePower;

    GameObject CS3 = UnityEngine.GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Label4");
    UILabel CollectionLabel2 = CS3.GetComponent<UILabel>();
    CollectionLabel2.text = ""+ (d.KillCardGetFlg[(int)d.CollectionData[(int)d.SelectCollectionGet].GetSpecial]+1);

    // The buttons already exist at this point, so refreshing them highlights the default
    // selection.
    GameObject ProList = UnityEngine.GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/GetCollectionSelectScene");
    DbsSelectCollectionSelect sCollSe = ProList.GetComponent<DbsSelectCollectionSelect>();
    sCollSe.ListTexChange();

    GameObject SelectBut1 = transform.FindChild("Button").gameObject;
    GameObject BackGroundSProgre = SelectBut1.transform.FindChild("Background").gameObject;
    UISlicedSprite useTexSProgre = BackGroundSProgre.GetComponent<UISlicedSprite>();
    useTexSProgre.spriteName = "hanyou_korede_off";

    GameObject KiryokuNo = transform.FindChild("KiryokuNo").gameObject;
    UILabel SP = KiryokuNo.GetComponent<UILabel>();

    //金体力の更新
    SP.text = ""+(d.LevelupData[d.StatusExpLevel].Sp+((d.StatusLevel[1]+d.AddStatusLevel[1])*DbsDataHeader.LEVELUP_STATUSUP_POINT));

    //ヘルプ表示OK
    if (!d.HelpMessage[7]) {
      DbsMessageWindow m = s.MessageWindow.GetComponent<DbsMessageWindow>();
      m.InitScene(3,27);
      d.SetHelpMessage(7);
    }
  }

  /*
   * 画面を移動する時に呼ばれる
   */
  public void FreeScene() {
    DbsCommonData d = DbsCommonData.GetInstance();

    // Uses CollectionGetMax, the same count the array was built with.
    for (int i = 0; i < d.CollectionGetMax; i++) {
      Destroy(SelectCollectionList[i]);
      CollectionNo = null;
    }

    CollectionMax = 0;

    DbsSceneMng s = DbsSceneMng.GetInstance();
    PanelCollectionSelect.SetActiveRecursively(false);
    DbsCollectionRoll co = s.Collection3D.GetComponent<DbsCollectionRoll>();
    co.FreeChar();
    s.Collection3D.SetActiveRecursively(false);
    Clip_Panel.SetActiveRecursively(false);

    //ここに退避処理を
    d.GetColection[d.SelectCollectionGet] = 2;
    DbsGetCollection.CountKillCard(d.SelectCollectionGet);

    // Resets all seven DragonBall counters.
    for (int Num = 0; Num < 7; Num++) {
      d.DragonBall[Num] = 0;
    }

    //入手したらリセットしてカウントを増やす
    d.DragonBallAllGetCount += 1;

    /*
     *ドラゴンボールの状況表示を消す
     */
    s.Collection3D.SetActiveRecursively(false);
  }

  /*
   * ここでキャラボタンのBundleを生成する
   */
  public void SetCollectionButton() {
    DbsCommonData d = DbsCommonData.GetInstance();
    // The first listed character is the default selection, so one button starts highlighted.
    d.SelectCollectionGet = d.CollectionGetList[0];

    /*
     * 表示させる必要なキャラ数
     */
    CollectionNo = new int[d.CollectionGetMax];

    /*
     * ここでキャラボタン表示
     */
    SelectCollectionList = new GameObject[d.CollectionGetMax];

    for (int i = 0; i < d.CollectionGetMax; i++) {
      /*
       * 表示させる必要なキャラ数分キャラボタンを表示させる
       */
      SelectCollectionList[i] = Instantiate(Prefab_Collection) as GameObject;

      /*
       * その中の初期化メソッド呼び出し
       */
      DbsSelectCollectionClick cs = SelectCollectionList[i].GetComponent<DbsSelectCollectionClick>();
      cs.Init(Clip_Panel, i, d.CollectionGetList[i]);
    }

    /*
     * スクロール処理
     * キャラボタン数が５つ以下の場合はスクロールを表示させないで終了
     */
    if (d.CollectionGetMax <= 5){
      GameObject ScrollBar = transform.FindChild("Scroll Bar").gameObject;
      ScrollBar.SetActiveRecursively(false);

    } else {
    /*
     * キャラボタンが５つ以上ならスクロールを表示
     */
      GameObject ScrollBar = transform.FindChild("Scroll Bar").gameObject;
      ScrollBar.SetActiveRecursively(true);
      // Offset 0 keeps the Init positions but parks rows outside the range: with 7 characters, row
      // 6 at Y -200 goes to Y 600.
      ScrollCollectionButton(0);
    }
  }

  /*
   * Collection_List内のボタンGameObjectをスクロールさせる。
   */
  public void ScrollCollectionButton(float Offset) {
    DbsCommonData d = DbsCommonData.GetInstance();

    if (d.CollectionGetMax > 5) {
      /*
       * AndroidとPCのスクロールの数値を統一
       * たとえば4つ目以降1つ目Yの位置の場合
       * (60 * (CollectionGetMax -  5)だと
       * 0％:Y0
       * 64％:Y60
       * Android
       * 100％:Y123
       */
      float ofset = 60 * (d.CollectionGetMax -  5) * Offset;

      for (int i = 0; i < d.CollectionGetMax; i++) {
        DbsSelectCollectionClick cs = SelectCollectionList[i].GetComponent<DbsSelectCollectionClick>();
        cs.Scroll(ofset);
      }
    }
  }

  /*
   * ListのテクスチャをSelectCollectionGet基準で変更するメソッド
   * おもにボタンを押したときに呼ばれる
   */
  public void ListTexChange() {

    DbsCommonData d = DbsCommonData.GetInstance();
    for (int i = 0; i < d.CollectionGetMax; i++) {
      DbsSelectCollectionClick cs = SelectCollectionList[i].GetComponent<DbsSelectCollectionClick>();
      // Each button compares its own character with SelectCollectionGet.
      cs.ChangeTexture();
    }
  }
}
