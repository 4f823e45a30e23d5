// Stand-in for PlayMaker: the FSM component runs the graph the host gives it (states, their actions,
// transitions on events), with the variable types, the actions' base class and the attributes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// These attributes drop their arguments; PlayMaker's own attributes keep them for its editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string category) { } }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type0) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HasFloatSliderAttribute : Attribute { public HasFloatSliderAttribute(float minValue, float maxValue) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ObjectTypeAttribute : Attribute { public ObjectTypeAttribute(Type objectType) { } }
	public enum UIHint { Animation, Variable }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }

	// A variable an action field holds; the host shares one FSM variable with several fields.
	public class NamedVariable
	{
		public bool UseVariable { get; set; }
		public bool IsNone { get; set; }
	}

	public class FsmFloat : NamedVariable
	{
		public float Value { get; set; }
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}
	public class FsmInt : NamedVariable
	{
		public int Value { get; set; }
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}
	public class FsmBool : NamedVariable
	{
		public bool Value { get; set; }
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}
	public class FsmString : NamedVariable
	{
		public string Value { get; set; }
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}
	public class FsmGameObject : NamedVariable { public GameObject Value { get; set; } }
	public class FsmVector3 : NamedVariable { public Vector3 Value { get; set; } }
	public class FsmObject : NamedVariable { public UnityEngine.Object Value { get; set; } }
	public class FsmMaterial : NamedVariable { public Material Value { get; set; } }
	public class FsmTexture : NamedVariable { public Texture Value { get; set; } }
	public class FsmQuaternion : NamedVariable { public Quaternion Value { get; set; } }
	public class FsmRect : NamedVariable { public Rect Value { get; set; } }

	public class FsmEvent
	{
		public FsmEvent(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject;
	}

	public class FunctionCall
	{
		public string FunctionName = "";
		public string ParameterType = "None";
		public FsmBool BoolParameter;
		public FsmInt IntParameter;
		public FsmFloat FloatParameter;
		public FsmString StringParameter;
		public FsmVector3 Vector3Parameter;
		public FsmRect RectParamater;
		public FsmGameObject GameObjectParameter;
		public FsmMaterial MaterialParameter;
		public FsmTexture TextureParameter;
		public FsmQuaternion QuaternionParameter;
		public FsmObject ObjectParameter;
	}

	public static class FsmTime
	{
		public static float RealtimeSinceStartup { get { return Time.realtimeSinceStartup; } }
	}

	// Variables are made on first use, as the graphs of the game name them.
	public class FsmVariables
	{
		readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		T Get<T>(string name) where T : NamedVariable, new()
		{
			NamedVariable v;
			if (!variables.TryGetValue(typeof(T).Name + ":" + name, out v)) variables[typeof(T).Name + ":" + name] = v = new T();
			return (T)v;
		}
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
		public FsmVector3 GetFsmVector3(string name) { return Get<FsmVector3>(name); }
	}

	/// <summary>
	/// Unlike PlayMaker's base class, this one has no OnExit, so leaving a state calls nothing on
	/// its actions.
	/// </summary>
	public abstract class FsmStateAction
	{
		internal bool finished;
		public Fsm Fsm { get; internal set; }
		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public void Finish() { finished = true; }
		public void LogWarning(string text) { UnityEngine.Debug.LogWarning(text); }
	}

	public class Fsm
	{
		internal PlayMakerFSM owner;

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null) return null;
			if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner) return owner.gameObject;
			return ownerDefault.GameObject == null ? null : ownerDefault.GameObject.Value;
		}
		public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) owner.Fire(fsmEvent.Name); }
		public void Event(string fsmEventName) { owner.Fire(fsmEventName); }
	}
}

// A state machine: entering a state runs its actions' OnEnter, then their OnUpdate each frame until
// they finish; FINISHED fires when all have. An event moves along the active state's transition,
// or a global one; an event with no transition is ignored. SendEvent is handled on the next frame;
// Fsm.Event at once (from an action, the state's first event wins).
public class PlayMakerFSM : MonoBehaviour
{
	class State
	{
		public string name;
		public HutongGames.PlayMaker.FsmStateAction[] actions;
		public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
	}

	readonly Dictionary<string, State> states = new Dictionary<string, State>();
	readonly Dictionary<string, string> globals = new Dictionary<string, string>();
	readonly List<string> queue = new List<string>();
	readonly HutongGames.PlayMaker.FsmVariables variables = new HutongGames.PlayMaker.FsmVariables();
	HutongGames.PlayMaker.Fsm fsm;
	State start, active, building;
	string fired;
	bool inAction;
	int depth;

	public HutongGames.PlayMaker.Fsm Fsm { get { if (fsm == null) fsm = new HutongGames.PlayMaker.Fsm { owner = this }; return fsm; } }
	public HutongGames.PlayMaker.FsmVariables FsmVariables { get { return variables; } }
	public string ActiveStateName { get { State s = active ?? start; return s == null ? "" : s.name; } }

	// The graph, as the host's table gives it: the first state is the start state; a state named
	// again is taken up again, to add transitions.
	public PlayMakerFSM AddState(string name, params HutongGames.PlayMaker.FsmStateAction[] actions)
	{
		if (!states.TryGetValue(name, out building)) states[name] = building = new State { name = name, actions = actions };
		foreach (HutongGames.PlayMaker.FsmStateAction a in actions) a.Fsm = Fsm;
		if (start == null) start = building;
		return this;
	}
	public PlayMakerFSM On(string eventName, string toState) { building.transitions[eventName] = toState; return this; }
	public PlayMakerFSM Global(string eventName, string toState) { globals[eventName] = toState; return this; }

	/// <summary>
	/// The event waits in a queue until the next Update, whereas PlayMaker's SendEvent handles it
	/// at once.
	/// </summary>
	public void SendEvent(string eventName) { queue.Add(eventName); }

	void Start() { if (active == null && start != null) Enter(start); }

	void Update()
	{
		string[] events = queue.ToArray();
		queue.Clear();
		foreach (string e in events) Fire(e);
		if (active == null) return;
		State now = active;
		foreach (HutongGames.PlayMaker.FsmStateAction a in now.actions)
		{
			if (a.finished) continue;
			Run(a, false);
			if (active != now) return;
		}
		CheckFinished(now);
	}

	internal void Fire(string eventName)
	{
		if (inAction) { if (fired == null) fired = eventName; return; }
		string target;
		if (active == null || eventName == null) return;
		if (!active.transitions.TryGetValue(eventName, out target) && !globals.TryGetValue(eventName, out target)) return;
		if (++depth > 100) { UnityEngine.Debug.LogError("FSM " + name + ": loop at event " + eventName); depth--; return; }
		try { Enter(states[target]); }
		finally { depth--; }
	}

	void Enter(State s)
	{
		active = s;
		foreach (HutongGames.PlayMaker.FsmStateAction a in s.actions) a.finished = false;
		foreach (HutongGames.PlayMaker.FsmStateAction a in s.actions)
		{
			Run(a, true);
			if (active != s) return;
		}
		CheckFinished(s);
	}

	void Run(HutongGames.PlayMaker.FsmStateAction action, bool enter)
	{
		fired = null;
		inAction = true;
		try { if (enter) action.OnEnter(); else action.OnUpdate(); }
		catch (Exception e) { UnityEngine.Debug.LogException(e); }
		finally { inAction = false; }
		if (fired != null) Fire(fired);
	}

	void CheckFinished(State s)
	{
		if (active != s) return;
		foreach (HutongGames.PlayMaker.FsmStateAction a in s.actions) if (!a.finished) return;
		Fire("FINISHED");
	}
}
