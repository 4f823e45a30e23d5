/*
 * Drives the DdsEffKamehamehaBall on or under gameObject. START fires it, STOP stops it, and
 * MOVETO sends it toward target over time seconds. When no such component is found nothing
 * happens, and the action finishes at once.
 */
using HutongGames.PlayMaker;
using Zalledex.dbsp;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class KamehameControl : FsmStateAction
	{
		public enum ACTION
		{
			START,
			STOP,
			MOVETO
		}
		
		[RequiredField]
		[Tooltip("Game Object to DdsEffKamehamehaBall ")]
		public FsmGameObject gameObject;
		public ACTION action;
		public FsmGameObject target;
		public FsmFloat time;

		public KamehameControl()
		{
		}

		public override void Reset()
		{
		}
		
		public override void OnEnter()
		{
			var ball = gameObject.Value.GetComponentInChildren<DdsEffKamehamehaBall>();
			if (ball != null)
			{
				if (action == ACTION.START)
				{
					ball.actFire();
				}
				else if (action == ACTION.STOP)
				{
					ball.actStop();
				}
				else if (action == ACTION.MOVETO)
				{
					// Only a snapshot of target's position, taken on state entry, is passed.
					ball.moveToTarget(target.Value.transform.position, time.Value);
				}
			}
			
			
			Finish();
		}
	}
}
