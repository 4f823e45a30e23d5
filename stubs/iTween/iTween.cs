// Stand-in for iTween: a timed tween as a component on its target (Destroy cancels it), with the
// hashtable keys the game passes: shake, rotate-add and move-to.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, loop }

	enum Kind { Shake, RotateAdd, MoveTo }

	Kind kind;
	Hashtable args;
	float duration, elapsed;
	Vector3 from, amount;
	bool local, unscaled, loop;

	/// <summary>
	/// Keys not read here, such as delay and easetype, are ignored, so a tween starts at once and
	/// runs linearly; in iTween the default ease is not linear.
	/// </summary>
	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		t.loop = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.loop;
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		if (kind == Kind.Shake) t.amount = (Vector3)args["amount"];
		if (kind == Kind.MoveTo) t.amount = (Vector3)args["position"];
		if (kind == Kind.RotateAdd)
		{
			t.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
			// speed: degrees per second, as iTween turns a speed into a time.
			if (args.ContainsKey("speed")) t.duration = t.amount.magnitude / System.Convert.ToSingle(args["speed"]);
		}
	}

	static float Get(Hashtable args, string key) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f; }

	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, Kind.RotateAdd, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }

	void Update()
	{
		float step = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float before = elapsed;
		elapsed = duration <= 0 ? duration : Mathf.Clamp(elapsed + step, 0, duration);
		float t = duration <= 0 ? 1f : elapsed / duration;
		switch (kind)
		{
			case Kind.Shake:
				// A shake that dies away, the sign flipping every frame; it ends where it began.
				float sign = Time.frameCount % 2 == 0 ? 1f : -1f;
				// iTween shakes to a random offset within amount each frame instead.
				SetPosition(t >= 1f ? from : from + amount * ((1f - t) * sign));
				break;
			case Kind.MoveTo:
				SetPosition(from + (amount - from) * t);
				break;
			case Kind.RotateAdd:
				Vector3 turn = amount * (duration <= 0 ? 1f : (elapsed - before) / duration);
				transform.localRotation = transform.localRotation * Quaternion.Euler(turn);
				break;
		}
		if (t < 1f) return;
		if (loop) { elapsed = 0; return; }
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void SetPosition(Vector3 p)
	{
		if (local) transform.localPosition = p;
		else transform.position = p;
	}
}
