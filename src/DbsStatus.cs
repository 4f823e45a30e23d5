/*
 * Sets up the status screen: fills the two kill-card buttons, adds pending experience to the
 * total, refreshes the shared status view, and starts the fade and entrance animations. It also
 * shows first-time help messages, and a coroutine plays the status view's second animation two
 * seconds later. FreeScene frees and hides the status view and drops any level-ups still pending,
 * without applying them.
 */
using UnityEngine;
using System.Collections;
using Zalledex.dbsp;

public class DbsStatus : MonoBehaviour {
	public void InitScene()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
	
		for( int i = 0; i < 2; i++) {
			GameObject ChildObj1 = transform.FindChild( "Kill").gameObject ;
			
			// ボタン
			GameObject ChildObj2 = ChildObj1.transform.FindChild( "Button"+i).gameObject ;
		
			// スプライト
			GameObject Child1 = ChildObj2.transform.FindChild( "Background").gameObject ;
			UISlicedSprite Sprite = Child1.GetComponent<UISlicedSprite>() ;
			
			GameObject Child2 = ChildObj2.transform.FindChild( "Label").gameObject ;
			UILabel LevelLabel = Child2.GetComponent<UILabel>() ;

			// 攻撃
			GameObject Child3 = ChildObj2.transform.FindChild( "Label2").gameObject ;
			UILabel PowerLabel = Child3.GetComponent<UILabel>() ;
		
			// 255 marks an empty slot: it shows StatusIcon[6] and hides the level and power
			// labels. Otherwise the icon and level index is the card number minus
			// SPECRAL_PLAYER_TOP, divided by 10, so 23 above that base gives index 2.
			if( Dc.KillCardSetNo[ i] == 255) {
				Sprite.spriteName = DbsDataHeader.StatusIcon[ 6] ;
				
				Child2.active = false ;
				Child3.active = false ;
			}else{
				Sprite.spriteName = DbsDataHeader.StatusIcon[ ( Dc.KillCardSetNo[ i] - DbsDataHeader.SPECRAL_PLAYER_TOP) /10] ;
				
				Child2.active = true ;
				LevelLabel.text = ""+Dc.KillCardGetFlg[ ( Dc.KillCardSetNo[ i] - DbsDataHeader.SPECRAL_PLAYER_TOP) /10] ;
				// Power is looked up by the full card number, not the reduced index.
				PowerLabel.text = ""+Dc.SpecialData[ Dc.KillCardSetNo[ i]].UsePower ;
			}
		}
		
		// 経験値増加
		Dc.StatusExp += Dc.AddStatusExp ;
		// Cleared after adding so the same experience is not counted again on a later visit.
		Dc.AddStatusExp = 0 ;
		
		Sm.StatusViewSeting( 0) ;

		// フェードイン
		DbsSceneMng.GetInstance().FadeInSet( 20) ;
		
		AnimationState ast = animation[ "StatusScene_anm1"] ;
		ast.time = 0 ;
		animation.Play( "StatusScene_anm1") ;
		
		GameObject StatuView = Sm.ProgressPanel.transform.FindChild( "StatuViewScene").gameObject ;
		AnimationState ast2 = StatuView.animation[ "StatuViewScene_anm1"] ;
		ast2.time = 0 ;
		StatuView.animation.Play( "StatuViewScene_anm1") ;

		// ヘルプメッセージ
		DbsMessageWindow MessageScript = Sm.MessageWindow.GetComponent<DbsMessageWindow>() ;
		
		if( !Dc.HelpMessage[ 1]) {
			MessageScript.InitScene( 3 , 21) ;
			Dc.SetHelpMessage( 1) ;
		}
		// Help message 9 appears once, and only if any of the first seven DragonBall entries is
		// nonzero.
		if( !Dc.HelpMessage[ 9]) {
			for( int i = 0; i < 7; i++) {
				if( Dc.DragonBall[ i] != 0) {
					MessageScript.InitScene( 3 , 29) ;
					Dc.SetHelpMessage( 9) ;
					break ;
				}
			}
		}
		
		StartCoroutine( UpButtonAnimateion()) ;
	}
	
	/*************************************************
	*
	*************************************************/
	public void FreeScene()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
const int ABILITY_END = 4 ;
		
		Sm.StatusViewScene.SendMessage( "FreeScene") ;
		Sm.StatusViewScene.SetActiveRecursively( false) ;
		
		// Discards pending increases for the four abilities; DbsStatusView commits them only when
		// its OK timer runs out.
		for( int i=0; i<ABILITY_END; i++){
			Dc.AddStatusLevel[ i] = 0 ;
		}
		
		
	}
	
	IEnumerator UpButtonAnimateion() {
	    // Suspend coroutine execution for 2 seconds
	    yield return new WaitForSeconds( 2) ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		GameObject Child1 = Sm.ProgressPanel.transform.FindChild( "StatuViewScene").gameObject ;
		AnimationState ast1 = Child1.animation[ "StatuViewScene_anm2"] ;
		ast1.time = 0 ;
		Child1.animation.Play( "StatuViewScene_anm2") ;
		
	}
}
