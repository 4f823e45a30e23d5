/*
 * Plays system sound effect seno through PlaySystemSE with the given volume, loop flag and pitch;
 * nothing plays when no DbsSoundManager instance exists. It finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class DbsCallSystemSe : FsmStateAction
	{
		[RequiredField]
		[Tooltip("The type of Voice to Se.")]
		public FsmInt seno;
		
		public FsmFloat volume;
		public FsmBool loop = false;

		[HasFloatSlider(0.1f, 2)]
		public FsmFloat pitch = 1f;
		
		
		/// <summary>
		/// Reset restores volume 1, pitch 1 and no looping, and leaves seno untouched.
		/// </summary>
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
				DbsSoundManager.GetInstance().PlaySystemSE(seno.Value, volume.Value, loop.Value, pitch.Value);
			}
			
			Finish();

		}
	}
}
