/*
 * Sends successEventName when either of the actor's specials in use has a QteType whose entry in
 * type is ticked, checking slot 0 first and stopping at the first match.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	///
	//	アクターのスペシャルが合っているかチェックする
	///
	
	[ActionCategory("DBEx")]
	public class CheckSpecial : FsmStateAction
	{
		[Tooltip("Game Object to Special ")]
		[CheckForComponent( typeof( DbsActorController ) )]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		

		[Tooltip("The name of the Event to call.")]
		public FsmBool[] type;
		
		[Tooltip("The name of the Event to call.")]
		public FsmEvent successEventName;
		public FsmEvent failureEventName;
		
		
		public override void Reset()
		{

		}
		
		public override void OnEnter()
        {
			var theObject = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsActorController actor = theObject.GetComponent<DbsActorController>();
			
			if( actor.isUseSpecial(0) ) {
				DbsSpecialData sp = DbsCommonData.GetInstance().getSpecialData(actor.getSpecial(0));
				// A QteType outside the array counts as no match: with four entries, QteType 2
				// reads type[2], while QteType 5 is skipped.
				if( type.Length > sp.QteType && type[sp.QteType].Value == true) {
					Fsm.Event(successEventName);
					return;
				}
			}
			if( actor.isUseSpecial(1) ) {
				DbsSpecialData sp2 = DbsCommonData.GetInstance().getSpecialData(actor.getSpecial(1));
				if( type.Length > sp2.QteType && type[sp2.QteType].Value == true) {
					Fsm.Event(successEventName);
					return;
				}
			}
			
			
			// failureEventName is sent only when neither special matched.
			Fsm.Event(failureEventName);
		}

		
	}
}
