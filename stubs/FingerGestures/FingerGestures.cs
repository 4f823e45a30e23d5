// Stand-in for FingerGestures: one finger, the host's pointer (Input's mouse button 0); the down and
// up detectors send OnFingerDown/OnFingerUp to their own object.
using UnityEngine;

public static class FingerGestures
{
	public class Finger
	{
		internal float downAt;
		public int Index { get { return 0; } }
		public Vector2 Position { get { return Input.mousePosition; } }
	}

	static readonly Finger finger = new Finger();

	// The live finger: its position follows the pointer while it is held.
	public static Finger GetFinger(int index) { return finger; }

	internal static Finger Current { get { return finger; } }
}

public class FingerEvent
{
	public FingerGestures.Finger Finger { get; internal set; }
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent
{
	public float TimeHeldDown { get; internal set; }
}

public class FingerDownDetector : MonoBehaviour
{
	void Update()
	{
		if (!Input.GetMouseButtonDown(0)) return;
		FingerGestures.Current.downAt = Time.realtimeSinceStartup;
		gameObject.SendMessage("OnFingerDown", new FingerDownEvent { Finger = FingerGestures.Current }, SendMessageOptions.DontRequireReceiver);
	}
}

public class FingerUpDetector : MonoBehaviour
{
	void Update()
	{
		if (!Input.GetMouseButtonUp(0)) return;
		FingerGestures.Finger f = FingerGestures.Current;
		gameObject.SendMessage("OnFingerUp", new FingerUpEvent { Finger = f, TimeHeldDown = Time.realtimeSinceStartup - f.downAt }, SendMessageOptions.DontRequireReceiver);
	}
}
