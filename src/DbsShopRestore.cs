/*
 * On tap, shows the pressed background and calls DbsStoreMng.ReStore. It then registers ShopScene
 * to receive "ShopBuyEnd", puts DbsShopSelect in mode 1 with both restore wait times cleared, and
 * opens message 7, 9.
 */
using UnityEngine;

public class DbsShopRestore : MonoBehaviour {
  void OnClick () {
    DbsStoreMng s = DbsStoreMng.GetInstance();

    /*
     * テクスチャ変更
     */
    GameObject gb0 = transform.FindChild("Background").gameObject;
    UISlicedSprite useTex = gb0.GetComponent<UISlicedSprite>();
    useTex.spriteName = "shop_button01_on";

    /*
     * 回復道具を復活
     */
    s.ReStore();

    /*
     * ShipSelectをOpen下値に変更
     */
    GameObject DbsSelePrefab = UnityEngine.GameObject.Find("ProgressScene/ProgressCamera/ProgressAnchor/ProgressPanel/ShopScene");
    s.SetBuySendMessage(DbsSelePrefab, "ShopBuyEnd");
    DbsShopSelect ShopSele = DbsSelePrefab.GetComponent<DbsShopSelect>();
    ShopSele.ShopMode = 1;
    ShopSele.RestoreWaitTime = 0;
    ShopSele.RestoreWaitTimeMax = 0;

    /*
     * リストア処理の確認メッセージ
     * とautoSaveの有効フラグ
     * きめた
     */
    DbsSceneMng sm = DbsSceneMng.GetInstance();
    DbsMessageWindow ms = sm.MessageWindow.GetComponent<DbsMessageWindow>();
    ms.InitScene(7, 9);
  }
}
