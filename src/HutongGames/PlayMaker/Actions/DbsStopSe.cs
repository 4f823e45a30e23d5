/*
 * Stops sound effects through DbsSoundManager, all of them when allstop is true or only seno
 * otherwise, and does nothing if no manager exists.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class DbsStopSe : FsmStateAction
	{
		[RequiredField]
		public FsmBool allstop;
		[Tooltip("The type of Voice to Se.")]
		public FsmInt seno;
		
		
		public override void Reset()
		{
			allstop = false;
		}
		
		public override void OnEnter()
		{
			if (DbsSoundManager.GetInstance() != null)
			{
				if (allstop.Value)
				{
					DbsSoundManager.GetInstance().StopSEAll();
				}
				else
				{
					// seno is read only on this branch.
					DbsSoundManager.GetInstance().StopSE(seno.Value);
				}
			}

			Finish();

		}
	}
}
