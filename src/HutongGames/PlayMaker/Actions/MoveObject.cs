/*
 * Snaps the object to the target's world position and rotation, then applies optional position and
 * rotation offsets.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class MoveObject : FsmStateAction
	{
		[Tooltip("Move object")]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[Tooltip("Target object")]
		public FsmGameObject targetTransform;

		public FsmVector3 addpos;
		public FsmVector3 addrotate;
		
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			var st = targetTransform.Value;
			
			go.transform.position = st.transform.position;
			go.transform.rotation = st.transform.rotation;

			if (!addpos.IsNone)
			{
				// Translate and Rotate default to local space, so addpos (0,0,1) moves one unit
				// along the target's forward axis after the snap.
				go.transform.Translate(addpos.Value);
			}

			if (!addrotate.IsNone)
			{
				go.transform.Rotate(addrotate.Value);
			}
			
			Finish();

		}

	}
}
