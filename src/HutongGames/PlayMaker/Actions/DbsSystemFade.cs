/*
 * Starts a white fade-in or fade-out on the target's DbsBattleManager. It passes the duration and
 * the name of an event for the manager to use when the fade ends. The action finishes at once
 * rather than waiting for the fade.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class DbsSystemFade : FsmStateAction
	{
		public enum FadeType
		{
			WHITE_IN,
			WHITE_OUT,

		}
		
		
		[CheckForComponent(typeof(DbsBattleManager))]
		public FsmOwnerDefault gameObject;
		[RequiredField]
		public FadeType fadetype;

		public FsmFloat fadetime;
		
		public FsmString endEvent;
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);

			var mgr = go.GetComponent<DbsBattleManager>();

			if (fadetype == FadeType.WHITE_IN)
			{
				mgr.StartSystemFadeIn(fadetime.Value, endEvent.Value);
			}

			else if (fadetype == FadeType.WHITE_OUT)
			{
				mgr.StartSystemFadeOut(fadetime.Value, endEvent.Value);
			}


			Finish();

		}
	}
}
