/*
 * Start button click: when neither the lock nor a message window is active, tells TitleScene to
 * start, plays sound 5 and sets ButtonFlg against repeat clicks.
 */
using UnityEngine;

public class DbsTitleClick : MonoBehaviour {
	
	void OnClick()
	{
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		if( (Sm.ButtonFlg == false) && (Sm.MessageWindowFlg == false)) {
			GameObject Object = Sm.ProgressPanel.transform.FindChild( "TitleScene").gameObject ;
			Object.SendMessage( "StartGame") ;
			
			DbsSoundManager.GetInstance().PlaySystemSE( 5) ;
			Sm.ButtonFlg = true ;
		}
	}
}
