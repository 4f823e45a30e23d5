/*
 * Asks the actor's DbsActorController whether checkKi passes for the given amount, sends okEvent
 * or ngEvent by the answer, and finishes the action either way.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class CheckKiryoku : FsmStateAction
	{
		[CheckForComponent( typeof( DbsActorController ) )]
		[Tooltip("GameObject have a DbsActorController.")]
		[RequiredField]
		public FsmOwnerDefault actorObject;
		
		
		public FsmInt	checkkiryoku;
		
		
		public FsmEvent okEvent;
		public FsmEvent ngEvent;
		
		
		public override void OnEnter()
		{
			var theObject = Fsm.GetOwnerDefaultTarget(actorObject);
			DbsActorController acc = theObject.GetComponent<DbsActorController>();
			
			if(acc.checkKi(checkkiryoku.Value)){
				Fsm.Event(okEvent);
				Finish();
				return;
			}
			Fsm.Event(ngEvent);
			Finish();
		}

		
	}
}
