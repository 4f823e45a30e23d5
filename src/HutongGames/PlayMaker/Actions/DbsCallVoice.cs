/*
 * Asks the target actor's DbsActorController to play a voice of the selected type at the given
 * volume, then finishes.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class DbsCallVoice : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(DbsActorController))]
		[Tooltip("Game Object to CallVoice Method")]
		public FsmOwnerDefault gameObject;

		[Tooltip("The type of Voice to call.")]
		public DbsActorHeader.VoiceType voicetype;
		
		public FsmFloat volume = 1f;
		

		public override void Reset()
		{
			volume = 1.0f;
		}
		
		public override void OnEnter()
		{
			// The target must resolve to an object with a DbsActorController, because neither this
			// step nor the next checks for null.
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			DbsActorController actor = go.GetComponent<DbsActorController>();

			actor.callVoice(voicetype, volume.Value);
				
			Finish();

		}
	}
}
