/*
 * Level-up click: unless a message window, button lock or slot No's timer is active, queues one
 * pending level for ability No. It then refreshes the status view for the current scene and
 * highlights the button.
 */
using UnityEngine;
using Zalledex.dbsp;

public class DbsStatusUpClick : MonoBehaviour {
	
	public int No ;
	
	void OnClick()
	{
		DbsCommonData Dc = DbsCommonData.GetInstance() ;
		DbsSceneMng Sm = DbsSceneMng.GetInstance() ;
		
		DbsStatusView Sv = Sm.StatusViewScene.GetComponent<DbsStatusView>() ;
		// アニメーション中なら無視
		if( (Sv.ChkAnim( No) == false) && (Sm.MessageWindowFlg == false) && (Sm.ButtonFlg == false)) {
			Dc.AddStatusLevel[ No] ++ ;
			
			if( Sm.NowScene == DbsSceneMng.SCENE_MODE.SCENE_STATUS) {
				Sm.StatusViewSeting( 0) ;
			}else{
				Sm.StatusViewSeting( 1) ;
			}
			Sv.SetButtonColor_WaiteTime( No) ;
			
			DbsSoundManager.GetInstance().PlaySystemSE( 0) ;
		}
	}
}
