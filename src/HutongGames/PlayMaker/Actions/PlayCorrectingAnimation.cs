/*
 * Plays or cross-fades a named clip on an Animation component, then shifts baseObject by
 * positionBase's local position and sends startEvent. A blend time under 0.001 plays the clip
 * directly; longer ones cross-fade over blendTime seconds with the chosen PlayMode. A missing
 * animation object, empty name, missing component or unknown clip ends the action early. The
 * success path does not call Finish, so leaving the state depends on startEvent or another
 * transition.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	public class PlayCorrectingAnimation : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Transform))]
		[Tooltip("Game Object to Correcting Position")]
		public FsmOwnerDefault baseObject;
		
		[Tooltip("Game Object to play the animation on.")]
		[RequiredField]
		[CheckForComponent(typeof(Animation))]
		public FsmOwnerDefault animationObject;

		[Tooltip("The name of the animation to play.")]
		[UIHint(UIHint.Animation)]
		public FsmString animName;
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[ObjectType(typeof(Transform))]
		public FsmObject positionBase;

		[Tooltip("How to treat previously playing animations.")]
		public PlayMode playMode;
		
		[HasFloatSlider(0, 5)]
		[Tooltip("Time taken to blend to this animation.")]
		public FsmFloat blendTime;

		[Tooltip("Event to send when the animation is started playing")]
		public FsmEvent startEvent;
		
		public override void Reset()
		{
			baseObject = null;
			animationObject = null;
			animName = null;
			playMode = PlayMode.StopAll;
			startEvent = null;
		}
		
		public override void OnEnter()
		{
			DoPlayAnimation();
		}
		
		void DoPlayAnimation()
		{
			//set the baseobject position for the point of origin animation
			
			var animationGo = Fsm.GetOwnerDefaultTarget(animationObject);
			var targetgo = Fsm.GetOwnerDefaultTarget(baseObject);

			if (animationGo == null || string.IsNullOrEmpty(animName.Value))
			{
				Finish();
				return;
			}

			if (string.IsNullOrEmpty(animName.Value))
			{
				LogWarning("Missing animName!");
				Finish();
				return;
			}

			if (animationGo.animation == null)
			{
				LogWarning("Missing animation component!");
				Finish();
				return;
			}

			var anim = animationGo.animation[animName.Value];

			if (anim == null)
			{
				LogWarning("Missing animation: " + animName.Value);
				Finish();
				return;
			}

			// positionBase must hold a Transform for this cast and the later localPosition read to
			// work.
			var t = (Transform)positionBase.Value;
			
			var blendTimeLocal = blendTime.Value;
			// Example: a blendTime of 0 or 0.0005 plays at once, while 0.3 cross-fades over 0.3
			// seconds.
			if (blendTimeLocal < 0.001f)
			{
				animationGo.animation.Play(animName.Value, playMode);
			}
			else
			{
				animationGo.animation.CrossFade(animName.Value, blendTimeLocal, playMode);
			}
			
			// Translate works in targetgo's local axes, so localPosition (0,0,2) moves baseObject
			// 2 units along its own forward direction.
			targetgo.transform.Translate(t.localPosition);
			// The event fires only after the clip has started and the offset has been applied.
			Fsm.Event(startEvent);
		}
	}
}
