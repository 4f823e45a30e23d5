/*
 * Orbits the object around the target's position, about the world Y axis, by rand degrees on each
 * entry to the state.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class RotationAroundObject : FsmStateAction
	{
		
		[Tooltip("Game Object to play the animation on.")]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[Tooltip("Target object")]
		public FsmOwnerDefault targetObject;

		[Tooltip("Target object")]
		public float rand;
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			var st = Fsm.GetOwnerDefaultTarget(targetObject);
			
			go.transform.RotateAround(st.transform.position, Vector3.up, rand);

		}

		/// <summary>
		/// Shifts angle by one full turn when it lies beyond ±360, then clamps it to [min, max];
		/// e.g. -400 becomes -40 before clamping.
		/// </summary>
		public float ClampAngle (float angle , float min , float max) 
		{
			if (angle < -360F)
				angle += 360F;
			if (angle > 360F)
				angle -= 360F;
			return Mathf.Clamp (angle, min, max);
		}
		

	}
}
