/*
 * Sends NgEvent when the actor's isDown returns true, otherwise OkEvent, and finishes the action
 * either way.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Zalledex.dbsp;

namespace HutongGames.PlayMaker.Actions
{
	///
	//	攻撃しているキャラクターがしゃがんでいるかチェックする
	///
	
	[ActionCategory("DBEx")]
	public class CheckStamina : FsmStateAction
	{
		[CheckForComponent( typeof(DbsActorController) )]
		[Tooltip("Game Object to Actor Method")]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("The name of the Event to call.")]
		public FsmEvent OkEvent;
		public FsmEvent NgEvent;
		
		
		public override void Reset()
		{

		}
		
		public override void OnEnter()
        {
			var theObject = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsActorController actor = theObject.GetComponent<DbsActorController>();
			if(actor.isDown()){
				Fsm.Event( NgEvent);	
			}else {
				Fsm.Event( OkEvent);
			}
			Finish();
		}

		
	}
}
