/*
 * While the mouse or a touch is held, copies the SE slider's value into DbsCommonData.SeVolMax
 * whenever it changed and passes both SE and BGM volumes to the sound manager. It also sets
 * OptionSe and the on/off icon according to whether the volume is zero.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsSeScroll : MonoBehaviour {
  /*
   * スクロールバーのオブジェクトを入れてるポインタ
   */
  public GameObject SeScroll;
  public GameObject SeOn;

  void Update() {
    /*
     * スクロールしてるなら
     */
    if (Input.GetMouseButton(0)) {
      DbsCommonData d = DbsCommonData.GetInstance();
      UISlider s = SeScroll.GetComponent<UISlider>();
      /*
       * スクロールバーの値が変化してたら
       */
      if (d.SeVolMax != s.sliderValue) {
        /*
         * SE音量をスクロールの値と同じにする
         */
        d.SeVolMax = s.sliderValue;
        // BgmVolMax is passed unchanged so that only the SE level moves.
        DbsSoundManager.GetInstance().volUpdata((float)d.SeVolMax, (float)d.BgmVolMax);
        /*
         * SE音量が最小値の場合はoptionSEの値をOFFにしておく
         * OFFアイコンを表示する
         */
        if (d.SeVolMax == 0) {
          d.OptionSe = false;
          GameObject obj = SeOn.transform.FindChild("Background").gameObject;
          UISlicedSprite useTex = obj.GetComponent<UISlicedSprite>();
          useTex.spriteName = "bgm_se_off_off";
        } else {
          d.OptionSe = true;
          GameObject obj = SeOn.transform.FindChild("Background").gameObject;
          UISlicedSprite useTex = obj.GetComponent<UISlicedSprite>();
          useTex.spriteName = "bgm_se_on_on";
        }
      }
    }
  }
}
