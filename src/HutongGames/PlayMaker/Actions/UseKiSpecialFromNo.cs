/*
 * Looks up the special numbered useSpecialNo in DbsCommonData and makes the target actor spend its
 * UsePower through useKi, then finishes.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class UseKiSpecialFromNo : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DbsActorController))]
		[Tooltip("Game Object to Special ")]
		public FsmOwnerDefault gameObject;
		[Tooltip("Use ki ID")]
		public FsmInt useSpecialNo;
		public UseKiSpecialFromNo()
		{
		}
		
		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			var actor = go.GetComponent<DbsActorController>();

			// The number is a special ID passed straight to getSpecialData, not a slot index.
			var data = DbsCommonData.GetInstance().getSpecialData(useSpecialNo.Value);
			
			actor.useKi(data.UsePower);
			
			Finish();
		}
	}
}
