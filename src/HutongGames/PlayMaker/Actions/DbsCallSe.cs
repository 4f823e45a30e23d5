/*
 * Plays sound effect seno through DbsSoundManager with the given volume, loop flag and pitch, does
 * nothing when no manager instance exists, and finishes immediately.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class DbsCallSe : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The type of Voice to Se.")]
		public FsmInt seno;
		
		public FsmFloat volume;
		public FsmBool loop = false;

		/// <summary>
		/// The pitch slider spans 0.1 to 2, and Reset puts it back to 1.
		/// </summary>
		[HasFloatSlider(0.1f, 2)]
		public FsmFloat pitch = 1f;
		
		
		public override void Reset()
		{
			pitch = 1.0f;
			volume = 1.0f;
			loop = false;
		}
		
		public override void OnEnter()
		{
			if (DbsSoundManager.GetInstance() != null)
			{
				DbsSoundManager.GetInstance().PlaySE(seno.Value , volume.Value , loop.Value , pitch.Value);
			}
			
			Finish();

		}
	}
}
