/*
 * Click handler for the status view's confirm buttons: mode 0 drives slot 4 (ButtonOK) and mode 1
 * slot 5 (ButtonNo), each with its own system sound. Clicks during that slot's 0.3 s timer are
 * ignored.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsStatusNoClick : MonoBehaviour {
	public int mode ;				// 0:小 1:大
	
	/*************************************************
	*
	*************************************************/
	void OnClick()
	{
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		DbsStatusView Sv = Sm.StatusViewScene.GetComponent<DbsStatusView>() ;
		
		// アニメーション中なら無視
		if( Sv.ChkAnim( 4+mode) == false) {
			Sv.SetButtonColor_WaiteTime( 4+mode) ;

			if( mode == 0) {
				DbsSoundManager.GetInstance().PlaySystemSE( 0) ;
			}else{
				DbsSoundManager.GetInstance().PlaySystemSE( 1) ;
			}
		}
	}
}
