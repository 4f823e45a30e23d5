/*
 * Starts one of three QTE kinds on a DbsBattleManager when the state is entered. It resolves the
 * manager's object and the FSM object to notify, packs the success and failure event names into a
 * two-element array in that order, and passes them with the time scale, time limit and qtelvflg.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class ActionQTE : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent( typeof( DbsBattleManager ) )]
		[Tooltip("Game Object to QTE Method")]
		public FsmOwnerDefault gameObject;
		
		[CheckForComponent( typeof(PlayMakerFSM) )]
		[Tooltip("Where to send the event.")]		
		public FsmOwnerDefault targetfms;
		
		public QTETYPE qtetype;
		[Tooltip("The name of the Event to call.")]
		public FsmString	successEventName;
		public FsmString	failureEventName;
		public FsmFloat		timelimit = 1.0f;
		public FsmBool		qtelvflg  = false;
		//	スロー設定
		[Tooltip("TimeScale of Qte.")]
		public FsmFloat        timescale = 1.0f;
		
		
		public enum QTETYPE { GESTURE , SWIPE,RASH	};
		
		public override void Reset()
		{
			qtetype       = QTETYPE.GESTURE;
			timelimit	  = 1.0f;
			qtelvflg      = false;
			timescale     = 1.0f;
		}
		
		public override void OnEnter()
        {
			var theObject = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsBattleManager mutsuki = theObject.GetComponent<DbsBattleManager>();
			
			var theTargetEvent = Fsm.GetOwnerDefaultTarget(targetfms);
			string[] eventNames = new string[2];
			eventNames[ 0 ] = successEventName.Value;
			eventNames[ 1 ] = failureEventName.Value;
			
			// Zero or negative, for example -1, becomes 0.1; the field is replaced by a new value,
			// so later entries also see 0.1.
			if(timescale.Value <= 0.0f){
				timescale = 0.1f;
			}
			
			// This string is built even in release builds.
			Debug.Log("timelimit:"+timelimit.Value);
			
			//	ＱＴＥ開始
			if( qtetype == QTETYPE.GESTURE ) {				
				mutsuki.startQTE( theTargetEvent, eventNames , timescale.Value , timelimit.Value ,qtelvflg.Value);
			
			//	ラッシュ系QTE
			}else if( qtetype == QTETYPE.RASH ) {
				
				mutsuki.startRashQTE( theTargetEvent, eventNames , timescale.Value , timelimit.Value ,qtelvflg.Value);
			
			//	スワイプ系QTE
			}else if( qtetype == QTETYPE.SWIPE ) {				
				mutsuki.startSwipeQTE( theTargetEvent, eventNames , timescale.Value , timelimit.Value ,qtelvflg.Value);
			
			}
		}

		
	}
}
