/*
 * Positions one character button inside the collection clip panel and handles taps on it. Init
 * stores the row and character number, parents the button to the clip panel, and sets the icon
 * sprite and size from the character's GetSpecial value. Scroll moves the row by an offset and
 * parks it off-screen when it falls out of range. OnClick changes the selected character in
 * DbsCommonData, updates the 3D model, preview sprite and labels, then has
 * DbsSelectCollectionSelect refresh every button's background.
 */
using UnityEngine;
using Zalledex.dbsp;

/*
 * DbsSelectCollectionSelect.csで紐付けて生成したキャラボタンの
 * 表示位置の制御とタッチしたときのイベントを制御するスクリプト
 */
public class DbsSelectCollectionClick : MonoBehaviour {

  //INSに登録したパネル番号
  public int PanelNo;

  //イベントで生成する時に入れるcsvで振ったキャラ番号
  public int CollectionNo;


  public void Init(GameObject Clip_Panel, int Panelno, int Collectionno) {

    //各データを初期化
    PanelNo = Panelno;
    CollectionNo = Collectionno;

    //親をクリップパネルに設定
    transform.parent = Clip_Panel.transform;

    //クリップパネルの中心位置とイベントで渡されたトップ位置から指定した数まで
    transform.localPosition = new Vector3(-330, 160 -(PanelNo * 60), -2);
    transform.localScale = new Vector3(1, 1, 1);

    DbsCommonData d = DbsCommonData.GetInstance();

    //中身に設定してあるGameobjectを取得
    GameObject gb0 = transform.FindChild("icon").gameObject;
    UISlicedSprite useTex0 = gb0.GetComponent<UISlicedSprite>();

    //アイコンはanmで振った番号に変化させる
    useTex0.spriteName = "status_hissatu_kyara"+(d.CollectionData[CollectionNo].GetSpecial+1);

    //アイコンのテクスチャサイズはキャラによって違うので個別に設定
    switch (d.CollectionData[CollectionNo].GetSpecial) {
      case 0:
        useTex0.transform.localScale = new Vector3(50, 50, 1);
        break;
      case 1:
        useTex0.transform.localScale = new Vector3(56, 50, 1);
        break;
      case 2:
        useTex0.transform.localScale = new Vector3(40, 49, 1);
        break;
      case 3:
        useTex0.transform.localScale = new Vector3(48, 43, 1);
        break;
      case 4:
        useTex0.transform.localScale = new Vector3(60, 44, 1);
        break;
      case 5:
        useTex0.transform.localScale = new Vector3(35, 51, 1);
        break;
    }

    //テクスチャ設定
    ChangeTexture();
  }

  /*
   * 全体をスクロールさせる時に実行する関数
   */
  public void Scroll(float offset) {
    // For example, row 2 with offset 100 gives 160 - 120 + 100 = 140, which is inside the range.
    float newPosY = 160 - (PanelNo * 60) + offset;

    /*
     * 指定した範囲いないに入ったら移動
     */
    if (newPosY > 160 + 54 || newPosY < 160 - 302) {
      newPosY = 600;
    }

    transform.localPosition = new Vector3(-330, newPosY, -2);

  }

  /*
   * テクスチャ設定
   * おもにクリックしたとき用
   */
  public void ChangeTexture() {
    DbsCommonData d = DbsCommonData.GetInstance();
    GameObject gb0 = transform.FindChild("Background").gameObject;
    UISlicedSprite useTex0 = gb0.GetComponent<UISlicedSprite>();
    //クリックしたボタンのみ灰色の背景
    if (CollectionNo == d.SelectCollectionGet) {
      //灰色の背景に変更
      useTex0.spriteName = "result_figure_button_on";
      useTex0.transform.localScale = new Vector3(306, 52, 1);
    } else {
      //クリックしてないのは白
      useTex0.spriteName = "collection_button_off";
      useTex0.transform.localScale = new Vector3(248, 48, 1);
    }
  }

    void OnClick() {
        DbsCommonData d = DbsCommonData.GetInstance();
        DbsSceneMng s = DbsSceneMng.GetInstance();

        /*
         * 選択中にもう一度押したとかは論外
         * フラグ至上主義
         */
        if (!s.ButtonFlg && !DbsSceneMng.GetInstance().MessageWindowFlg && d.SelectCollectionGet != d.CollectionGetList[PanelNo] && d.MoveDistance <= 10){
            /*
             * 変更先のキャラ番号を更新
             */
            d.SelectCollectionGet = d.CollectionGetList[PanelNo];

            //キャラを回転させる
            GameObject CCR = GameObject.Find("Collection/Collection3D");
            DbsCollectionRoll cs = CCR.GetComponent<DbsCollectionRoll>();
            cs.SetChar(d.SelectCollectionGet);

            GameObject chi = GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Background");
            UISprite CollectionUISprite = chi.GetComponent<UISprite>();
            // Uses the same sprite naming as the icon in Init; MakePixelPerfect resizes the sprite
            // to its natural size.
            CollectionUISprite.spriteName = "status_hissatu_kyara" + (d.CollectionData[(int)d.SelectCollectionGet].GetSpecial+1);
            CollectionUISprite.MakePixelPerfect();

            GameObject chi2 = GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Label2");
            UILabel CollectionLabel = chi2.GetComponent<UILabel>();
            // The SpecialData index is SPECRAL_PLAYER_TOP plus ten per special plus the
            // KillCardGetFlg value, e.g. special 2 at value 1 reads entry top + 21.
            CollectionLabel.text = ""+d.SpecialData[DbsDataHeader.SPECRAL_PLAYER_TOP+(d.CollectionData[(int)d.SelectCollectionGet].GetSpecial * 10)+d.KillCardGetFlg[(int)d.CollectionData[(int)d.SelectCollectionGet].GetSpecial]].UsePower;

            GameObject chi3 = GameObject.Find("Collection/Collection2D/Camera/Anchor/PanelCollectionSelect/Label4");
            UILabel CollectionLabel2 = chi3.GetComponent<UILabel>();
            // Shows the KillCardGetFlg value plus one.
            CollectionLabel2.text = ""+ (d.KillCardGetFlg[(int)d.CollectionData[(int)d.SelectCollectionGet].GetSpecial]+1);

            //ここで設定内で切り替わっているテクスチャを変更する
            //ButtonFlgもここで設定
            GameObject ProList = GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/GetCollectionSelectScene");
            DbsSelectCollectionSelect sCollSe = ProList.GetComponent<DbsSelectCollectionSelect>();
            // Refreshes all buttons so only the new selection stays highlighted.
            sCollSe.ListTexChange();

            /* ボタンを押したときのアニメーション実行 */
            AnimationState ast1 = animation["CollectionSelect_Button_anm1"];
            ast1.time = 0;
            animation.Play("CollectionSelect_Button_anm1");

            /* SE鳴る音を設定	*/
            DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSystemSeIndex.SE_WINDOW_OPEN, 1, false, 1);
        }
  }
}
