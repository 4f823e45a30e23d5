/*
 * Checks every frame whether the named clip on the target has finished, then sends finishEvent and
 * ends the action.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("DBEx")]
	//	アニメーション終了検知をするためのクラス
	//	アニメ終了を検知してイベント呼び出し
	//	一回呼ばれたら終了
	public class AnimationFinished : FsmStateAction
	{
		[Tooltip("Game Object to play the animation on.")]
		[CheckForComponent(typeof(Animation))]
		[RequiredField]
		public FsmOwnerDefault  gameObject;
		
		[Tooltip("The name of the animation to play.")]
		[UIHint(UIHint.Animation)]
		public FsmString animName;

		[Tooltip("Event to send when the animation is finished playing")]
		public FsmEvent finishEvent;
		
		public override void Reset()
		{
			gameObject = null;
			
			animName  = null;

			finishEvent = null;
	
		}
	
		
		public override void OnUpdate()
		{

			GameObject gameObject = Fsm.GetOwnerDefaultTarget(this.gameObject);
			if( gameObject == null ) {
				return;
			}
			// A missing object or an unknown name keeps the action waiting without finishing.
			AnimationState state = gameObject.animation[animName.Value];
			if( state == null ) {
				return;
			}
			
			//! アニメ終了してたり、待機だったら終了の事（AnimationのwrapmodeをClampForeverに現時点では必ずしなきゃダメ）
			if( !state.enabled || ( WrapMode.ClampForever == state.wrapMode && state.time > state.length ) ) {
				Fsm.Event( finishEvent );
				Finish();
			}
		}

	}
}
