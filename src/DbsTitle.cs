/*
 * Title screen controller: mode 0 waits for input, and StartGame, sent by DbsTitleClick, switches
 * to mode 1. After 0.5 s mode 1 releases the button lock, starts loading all asset bundles and
 * moves to mode 2, which idles. If a message window is up when the scene opens, the start button
 * animation is held back and played once the window closes.
 */
using UnityEngine;

public class DbsTitle : MonoBehaviour {
	
	private int mode ;
	private float AnimCount ;
	private bool AnimStartFlg = true ;// trueでスタートボタンアニめ

	
	
	public void InitScene()
	{
		DbsSceneMng.GetInstance().FadeInSet( 5) ;
		
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		if( Sm.MessageWindowFlg == true) {	// メッセージを表示している
			AnimStartFlg = false ;
			animation.Stop() ;
		}else{	// メッセージを表示していない
			GameObject Obj = Sm.MessageWindow.transform.FindChild( "WindowBlack").gameObject ;
			Obj.SetActiveRecursively( false) ;
		}
		
		// 状態
		mode = 0 ;
		AnimCount = 0 ;
		
		DbsStoreMng Sms = DbsStoreMng.GetInstance() ;
		Sms.StoreInit() ;
	}
	
	/*************************************************
	* シーン削除
	*************************************************/
	public void FreeScene()
	{
		// 念のためキャラウィンドウを消す
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		GameObject Obj = Sm.MessageWindow.transform.FindChild( "WindowBlack").gameObject ;
		Obj.SetActiveRecursively( false) ;
	}
	
	
	/*************************************************
	* ゲーム開始
	*************************************************/
	public void StartGame()
	{
		mode = 1 ;
	}
	
	/*************************************************
	* 更新
	*************************************************/
	void Update ()
	{
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		DbsFileLoadMng Flm = DbsFileLoadMng.GetInstance() ;
		
		switch( mode) {
		case 0:	// 初期状態
			if( (AnimStartFlg == false) && (Sm.MessageWindowFlg == false)) {
				AnimationState ast1 = animation[ "TitleScene_StartButton_anm1"] ;
				ast1.time = 0 ;
				animation.Play( "TitleScene_StartButton_anm1") ;
				AnimStartFlg = true ;

				// 念のためキャラウィンドウを消す
				GameObject Obj = Sm.MessageWindow.transform.FindChild( "WindowBlack").gameObject ;
				Obj.SetActiveRecursively( false) ;
			}
			break ;
			
		case 1:	// ゲームスタート
			AnimCount += Time.deltaTime ;
			if( AnimCount >= 0.5f) {
				// Releases the lock DbsTitleClick set, after the 0.5 s delay.
				Sm.ButtonFlg = false ;
				Flm.AssetsBandleAllLoad() ;
				mode = 2 ;
				AnimCount = 0 ;
			}
			break ;
		// Mode 2 does nothing, so the bundle load starts only once.
		case 2:
			break ;
		}	
	}
}
