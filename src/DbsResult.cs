/*
 * Runs the result screen. InitScene plays the experience animation, switches the BGM, fades in and
 * starts a coroutine that shows the lower buttons after two seconds. After a 1.5-second wait,
 * Update moves points from AddStatusExp into StatusExp a few at a time each frame, with a looping
 * sound, and refreshes the view; OnClick skips straight to the end. FreeScene hides the status
 * view, clears AddStatusLevel, saves, and plays the title BGM again.
 */
using UnityEngine;
using System.Collections;
using Zalledex.dbsp;

public class DbsResult : MonoBehaviour {
  /*
   * 経験値が入っているのを表示するために使う
   */
  float TimeCount;

  /*
   * 押し続けている時の効果音を使う時にけーーん
   * て音が鳴るため
   * そのループを表現するのに使う
   */
  bool LoopSeChk;

  /*
   * 初期化
   */
  public void InitScene() {
    DbsSceneMng s = DbsSceneMng.GetInstance();
    //数値リセット
    s.StatusViewSeting(1);

    GameObject StatusViewScene;
    StatusViewScene = s.ProgressPanel.transform.FindChild("StatuViewScene").gameObject;

    //経験値のでてくるアニメーション
    AnimationState as1 = StatusViewScene.animation["StatuViewScene_anm1"];
    as1.time = 0f;
    StatusViewScene.animation.Play("StatuViewScene_anm1");

    //BGM再生
    //リザルトのBGMは２
    DbsSoundManager.GetInstance().PlayBGM(2, DbsSoundStream.STOP_MODE.DEFAULT, 0f, 0.5f);

    DbsSceneMng.GetInstance().FadeInSet(5.0f);

    //コルーチン使用
    //下のボタンを押す前に音が鳴るので遅延させる
    StartCoroutine(UpButtonAnimateion());
  }

  /*
   * SCENE移動するときに
   * 呼ばれる
   */
  public void FreeScene() {
    DbsCommonData d = DbsCommonData.GetInstance();
    //各データの解放
    DbsSceneMng s = DbsSceneMng.GetInstance();
    s.StatusViewScene.SendMessage("FreeScene");
    s.StatusViewScene.SetActiveRecursively(false);

    for(int In = 0; In < 4; In++){
      d.AddStatusLevel[In] = 0;
    }

    d.Save();
    //画面を離れるのでBGMを最初に戻す
    DbsSoundManager.GetInstance().PlayBGM((int)DbsSoundInfo.EBGMSound.BGM_TIRTLE, DbsSoundStream.STOP_MODE.DEFAULT, 0f, 0.5f);
  }

  void Update() {
    DbsCommonData d = DbsCommonData.GetInstance();
    DbsSceneMng s = DbsSceneMng.GetInstance();
    //押すためのフラグ
    if (!s.MessageWindowFlg) {
      /*
       * ポイント加算中なら
       */
      if (d.AddStatusExp != 0){
        // ButtonFlg stays set during the transfer, which blocks click handlers that check it, such
        // as DbsShopClick.
        s.ButtonFlg = true;
        //1.5秒待って、文字の変化を始める
        if (TimeCount >= 1.5f) {
          /*
           * 1.5秒過ぎて文字の変化がはじまるのでフラグによって
           * 効果音の再生を分岐
           */
          if (!LoopSeChk) {
            DbsSoundManager.GetInstance().PlaySystemSE(4, 1, true, 1);
            LoopSeChk = true;
          }
          //環境ごとの誤差を修正
          int PointUp = (int )((3 * Time.deltaTime) / 0.0165f);
          for (int i = 0; i < PointUp; i++) {
            // Stops the transfer at zero when PointUp is larger than what remains.
            if (d.AddStatusExp != 0) {
              d.AddStatusExp -= 1;
              d.StatusExp += 1;
            }
          }
          //パラメータのセット
          s.StatusViewSeting(1);
        } else {
          TimeCount += Time.deltaTime;
        }
      //ポイント変化が終わった段階で押すとループを終了
      } else if (LoopSeChk) {
        DbsSoundManager.GetInstance().StopSE(4);
        LoopSeChk = false;
        s.ButtonFlg = false;
      }
    } else {
      // A message window that opens mid-count stops the sound. AddStatusExp is left unchanged, so
      // the transfer resumes when the window closes.
      if (LoopSeChk) {
        s.ButtonFlg = false;
        DbsSoundManager.GetInstance().StopSE(4);
        LoopSeChk = false;
      }
    }
  }

  void OnClick() {
    DbsCommonData d = DbsCommonData.GetInstance();
    DbsSceneMng s = DbsSceneMng.GetInstance();
    if (!s.MessageWindowFlg) {
      //値が０のままじゃ何もしない
      if (d.AddStatusExp == 0) {
        TimeCount = 0;
      } else {
        //ポイント変化が終わった段階で飛ばせるように
        if (TimeCount >= 1.5f) {
          // Skipping adds the rest at once; a click before 1.5 seconds does nothing.
          d.StatusExp += d.AddStatusExp;
          d.AddStatusExp = 0;
          s.ButtonFlg = false;

          //ポイント変化終了なら
          s.StatusViewSeting(1);
        }
      }
    }
  }

  IEnumerator UpButtonAnimateion() {
    /*
     * ２秒たってから下のボタンがでてくる
     */
    yield return new WaitForSeconds(2);

    //下のボタンがでてくるアニメーション
    DbsSceneMng s = DbsSceneMng.GetInstance();

    GameObject StatusViewScene;
    // The panel is looked up again after the wait rather than kept from InitScene.
    StatusViewScene = s.ProgressPanel.transform.FindChild("StatuViewScene").gameObject;
    AnimationState as1 = StatusViewScene.animation["StatuViewScene_anm2"];

    as1.time = 0f;
    StatusViewScene.animation.Play("StatuViewScene_anm2");
  }
}
