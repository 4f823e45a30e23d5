/*
 * Sends okEvent when the shared DbsCommonData's SenzCount is above zero, otherwise ngEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	///
	//	プレイヤーがセンズ―を知っているかどうかを判定
	///
	
	[ActionCategory("DBEx")]
	public class CheckSenzu : FsmStateAction
	{
		
		[RequiredField]
		public FsmEvent okEvent;
		public FsmEvent ngEvent;
		
		public override void OnEnter()
        {
			
			if(DbsCommonData.GetInstance().SenzCount >0){
				Fsm.Event( okEvent);	
			}else {
				Fsm.Event( ngEvent);
			}

		}
		
	}
}
