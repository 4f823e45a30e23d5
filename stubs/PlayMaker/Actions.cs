// Stand-in for the PlayMaker built-in actions the host's graphs use: set, add and compare an
// integer; show or hide an object; wait.
namespace HutongGames.PlayMaker.Actions
{
	public class ActivateGameObject : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public FsmBool activate;
		public override void OnEnter() { Fsm.GetOwnerDefaultTarget(gameObject).SetActiveRecursively(activate.Value); Finish(); }
	}

	public class SetIntValue : FsmStateAction
	{
		public FsmInt intVariable;
		public FsmInt intValue;
		public override void OnEnter() { intVariable.Value = intValue.Value; Finish(); }
	}

	public class IntAdd : FsmStateAction
	{
		public FsmInt intVariable;
		public FsmInt add;
		public override void OnEnter() { intVariable.Value += add.Value; Finish(); }
	}

	public class IntCompare : FsmStateAction
	{
		public FsmInt integer1;
		public FsmInt integer2;
		public FsmEvent equal;
		public FsmEvent lessThan;
		public FsmEvent greaterThan;
		public override void OnEnter()
		{
			int a = integer1.Value, b = integer2.Value;
			Fsm.Event(a == b ? equal : a < b ? lessThan : greaterThan);
			Finish();
		}
	}

	public class Wait : FsmStateAction
	{
		public FsmFloat time;
		float timer;
		/// <summary>
		/// A time of 0 or less still waits one update here; PlayMaker's Wait finishes in OnEnter
		/// and sends a finish event.
		/// </summary>
		public override void OnEnter() { timer = 0; }
		public override void OnUpdate() { timer += UnityEngine.Time.deltaTime; if (timer >= time.Value) Finish(); }
	}
}
