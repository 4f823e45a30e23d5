/*
 * On tap, switches the button's background to its pressed sprite unless a message window is open.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsSelectCollectionOk : MonoBehaviour {

  void OnClick () {
    //押せないとき
    if (DbsSceneMng.GetInstance().MessageWindowFlg) {
      return ;
    }
    /*
     * テクスチャ変更
     */
    GameObject gb0 = transform.FindChild("Background").gameObject;
    UISlicedSprite useTex = gb0.GetComponent<UISlicedSprite>();
    useTex.spriteName = "hanyou_korede_on";
  }
}
