/*
 * PlayMaker action in the DBEx category holding only a required target with an Animation.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class ActionComb : FsmStateAction
	{
		[RequiredField]
		[Tooltip("Game Object to play the animation on.")]
		[CheckForComponent(typeof(Animation))]
		public FsmOwnerDefault gameObject;

	}
	

}
