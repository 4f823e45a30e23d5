/*
 * Measures the distance between the base and target objects' positions when the state is entered
 * and sends nearEvent or farEvent once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// 指定オブジェクトと対象オブジェクトのとの距離を図り ／ より近かったら near より離れていたら far を呼ぶ
	/// </summary>
	[ActionCategory("DBEx")]
	public class CheckDistance : FsmStateAction
	{

        [Tooltip("Game Object to Correcting Position")]
        [CheckForComponent(typeof(Transform))]
		[RequiredField]
        public FsmOwnerDefault baseObject;
		
        [Tooltip("Target object")]
        public FsmOwnerDefault targetObject;
		
        [Tooltip("cheking distance")]
        [HasFloatSlider(0,10)]
        public FsmFloat distance;
		
		
		[Tooltip("call near")]
		public FsmEvent nearEvent;
		
		[Tooltip("call far")]
		public FsmEvent farEvent;

		public override void Reset()
		{
		}

		public override void OnEnter()
        {
			DoCompare();
        }

		public void DoCompare()
		{
            var from        = Fsm.GetOwnerDefaultTarget(baseObject);
            var to          = Fsm.GetOwnerDefaultTarget(targetObject);
			
			var dist       = Vector3.Distance( from.transform.position, to.transform.position );
			
			
			// Equal distance counts as near: with a threshold of 3, a distance of 3.0 sends near
			// and 3.01 sends far.
			if( distance.Value < dist){
				Fsm.Event(farEvent);
			}else {
				Fsm.Event(nearEvent);
			}
	 		
		}

	}
}
