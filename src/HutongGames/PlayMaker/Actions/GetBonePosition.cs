/*
 * Declares an action whose fields name an actor object that needs a DbsActorController and an
 * object slot to store into; BONENAME lists left-hand and right-hand effect points.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class GetBonePosition : FsmStateAction
	{
		public enum BONENAME
		{
			LEFT_HAND_EFFECT,
			RIGHT_HAND_EFFECT
		}

		[RequiredField]
		[Tooltip("DbsActorController have a special Prefab.")]
		[CheckForComponent(typeof(DbsActorController))]
		public FsmOwnerDefault actorObject;
		[Tooltip("Optionally store the created object.")]
		public FsmGameObject storeObject;
	}
}
