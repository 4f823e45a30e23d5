/*
 * Starts a special QTE on a DbsBattleManager with four event names: success, failure, and one for
 * each of the actor's two special slots. Each slot's name comes from specialEventName at the index
 * given by that special's QteType.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	//	スペシャルＱＴＥ呼び出し
	public class ActionSpecialQTE : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent( typeof( DbsBattleManager ) )]
		[Tooltip("Game Object to QTE Method")]
		public FsmOwnerDefault gameObject;
		
		[CheckForComponent( typeof( DbsActorController ) )]
		[Tooltip("Game Object to Special ")]
		public FsmOwnerDefault actorObject;
		
		[CheckForComponent( typeof(PlayMakerFSM) )]
		[Tooltip("Where to send the event.")]		
		public FsmOwnerDefault targetfms;
		[Tooltip("The name of the Event to call.")]
		public FsmString	successEventName;
		public FsmString	failureEventName;
		public FsmFloat		qtelv;
		
		[Tooltip("The name of the Event to call.")]
		public FsmString[] specialEventName= new FsmString[11];
		public FsmFloat		timelimit = 1.0f;
		public FsmBool		qtelvflg  = false;
		//	スロー設定
		[Tooltip("TimeScale of Qte.")]
		public FsmFloat        timescale = 1.0f;
		
		public override void Reset()
		{
			// The index of each entry matches a QteType value, 0 to 10.
			specialEventName = new FsmString[11];
		}
		
		public override void OnEnter()
        {
			var theObject = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsBattleManager mutsuki = theObject.GetComponent<DbsBattleManager>();
			
			var theTargetEvent = Fsm.GetOwnerDefaultTarget(targetfms);
			
		
			var theActor = Fsm.GetOwnerDefaultTarget(actorObject);
			
			DbsActorController actor = theActor.GetComponent<DbsActorController>();
			
			// Entries 2 and 3 stay null when a slot is unused or its QteType is not below the
			// array length; for example, slot 0 with QteType 3 gets specialEventName[3].
			string[] eventNames = new string[4];
			
			eventNames[0] = successEventName.Value;
			eventNames[1] = failureEventName.Value;
			if( actor.isUseSpecial(0) ) {
				DbsSpecialData sp = DbsCommonData.GetInstance().getSpecialData(actor.getSpecial(0));
				if( specialEventName.Length > sp.QteType ) {
					eventNames[2] = specialEventName[sp.QteType].Value;
				}
			}
			if( actor.isUseSpecial(1) ) {
				DbsSpecialData sp2 = DbsCommonData.GetInstance().getSpecialData(actor.getSpecial(1));
				if( specialEventName.Length > sp2.QteType ) {
					eventNames[3] = specialEventName[sp2.QteType].Value;
				}
			}
			
			//	ＱＴＥ開始
			mutsuki.startSpecialQTE( theTargetEvent, eventNames , timescale.Value , timelimit.Value ,qtelvflg.Value);
		}
		


		
	}
}
