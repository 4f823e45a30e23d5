/*
 * Passes usetype to the target actor's DbsActorController.useKiSpecial, then finishes. The target
 * must carry that controller, since the lookup result is used without a null check.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class UseKiSpecial : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DbsActorController))]
		[Tooltip("Game Object to Special ")]
		public FsmOwnerDefault gameObject;
		[Tooltip("Use ki Type")]
		public FsmInt usetype;
		public UseKiSpecial()
		{
		}
		
		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			var actor = go.GetComponent<DbsActorController>();
			
			actor.useKiSpecial(usetype.Value);
			
			Finish();
		}
	}
}
