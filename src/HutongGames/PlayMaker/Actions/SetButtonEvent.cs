/*
 * Points the first UIButtonSendEvent on or under tutorialObject at pfmsObject's PlayMakerFSM, with
 * eventname as the function name the button will send.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class SetButtonEvent : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault pfmsObject;
		public FsmOwnerDefault tutorialObject;
		public FsmString eventname;
		
		public override void OnEnter()
		{
			var fsmobj = Fsm.GetOwnerDefaultTarget(pfmsObject);
			var obj = Fsm.GetOwnerDefaultTarget(tutorialObject);
			
			var sent = obj.GetComponentInChildren<UIButtonSendEvent>();

			sent.target = fsmobj.GetComponent<PlayMakerFSM>();
			sent.functionName = eventname.Value;

		}
	}
}
