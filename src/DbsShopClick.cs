/*
 * Places one shop item button inside the shop clip panel and reacts to taps. Init parents the
 * button and sets its row position, 90 apart. Scroll shifts it by an offset and parks it at Y 600
 * outside -278 to 200. OnClick requires no ButtonFlg, message window or purchase wait, then
 * switches the background. Only when DbsShopSelect is in mode 0 does it store this item in
 * ShopBuyNo, set mode 5, and play the press animation and sound.
 */
using UnityEngine;
using Zalledex.dbsp;

/*
 * DbsShopSelectの関数を使い。Prefabで生成した
 * 情報ウィンドウのButtonの制御を行う
 */
public class DbsShopClick : MonoBehaviour {
  public int PanelNo;
  public int ShopNo;

  /*  初期化関数
   *　位置はクリップパネルの位置と指定した値で合わせた
   * はずのちぐはぐな値を使った
   */
  public void Init(GameObject Clip_Panel, int Panelno, int Shopno) {
    PanelNo = Panelno;
    ShopNo = Shopno;

    transform.parent = Clip_Panel.transform;
    // Row 0 sits at Y 125 and row 2 at -55.
    transform.localPosition = new Vector3(-10, 125 -(PanelNo * 90), 0);
    transform.localScale = new Vector3(0.8f, 0.7f, 1);
  }

  /*
   * スクロールさせる関数
   */
  public void Scroll(float offset) {
    float _NewPosY = 125 - (PanelNo * 90) + offset;

    //指定した範囲いないに入ったら移動
    if (_NewPosY > 125 + 75 || _NewPosY < 125 - 403) {
      _NewPosY = 600;
    }

    transform.localPosition = new Vector3(-10, _NewPosY, 0);

  }

    void OnClick () {
        DbsSceneMng s = DbsSceneMng.GetInstance();
        DbsStoreMng dbsStorMng = DbsStoreMng.GetInstance();
        /*
         * 文章きえてないくせに押すんじゃねぇ
         */
        if (!s.ButtonFlg && !s.MessageWindowFlg && !dbsStorMng.BuyWaitFlg) {
            /*
             * ボタンのGameobjectを取得して表示変更
             */
            GameObject obj = transform.FindChild("Background").gameObject;
            UISlicedSprite useTex = obj.GetComponent<UISlicedSprite>();
            // The background changes even when ShopMode is not 0.
            useTex.spriteName = "quest__button_k";

            /* ショップのSCENE empty object */
            GameObject DbsSelePrefab = UnityEngine.GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/ShopScene");
            DbsShopSelect ShopSele = DbsSelePrefab.GetComponent<DbsShopSelect>();

            /*
             * モードが０じゃなかったら防いで見たり
             */
            if (ShopSele.ShopMode == 0) {
                /*
                 * ここから
                 * 購入確認モードにして
                 * ボタンのクリックを判定できるようにして
                 * 購入確認モードを上にもっていって文字表示
                 * 響くけど
                 */
                ShopSele.ShopBuyNo = ShopNo;
                // Leaving mode 0 makes any further taps on item buttons skip this block until the
                // mode returns to 0.
                ShopSele.ShopMode = 5;

                //クリックしたときのアニメーションを実行する
                AnimationState ast1 = animation["Shop_Button_anm1"];
                ast1.time = 0;
                animation.Play("Shop_Button_anm1");

                /* SE鳴る音を設定	*/
                DbsSoundManager.GetInstance().PlaySystemSE((int)DbsSystemSeIndex.SE_WINDOW_OPEN, 1, false, 1);
            }
        }
  }
}
