// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		internal virtual Object CloneAsset() { Object copy = (Object)MemberwiseClone(); copy.name = name + "(Clone)"; return copy; }

		public static void Destroy(Object obj) { Runtime.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Runtime.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Runtime.Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		/// <summary>
		/// Only components are gathered, so asking for GameObject gives an empty array here, while
		/// Unity returns each active GameObject.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Runtime.AllSceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		// autoFill: stands in for the scene's contents (missing children and components are made on lookup).
		internal bool autoFill;
		// isAsset: a prefab or loaded asset, outside the scene.
		internal bool isAsset;
		internal bool keep;
		readonly Transform trans;
		public int layer;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, false, false) { }
		internal GameObject(string name, bool autoFill, bool isAsset)
		{
			this.name = name;
			this.autoFill = autoFill;
			this.isAsset = isAsset;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			if (!isAsset) Runtime.roots.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfFlag || destroyed) return false;
				Transform p = trans.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) { Runtime.ChangeActive(this, () => activeSelfFlag = value); }
		public void SetActiveRecursively(bool state)
		{
			Runtime.ChangeActive(this, () => { foreach (GameObject g in Runtime.Subtree(this)) g.activeSelfFlag = state; });
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			// A tween is never part of a scene: it exists only while one runs.
			if (autoFill && !type.IsAbstract && type != typeof(iTween)) return AddComponent(type);
			return null;
		}
		// The component if the object has one; a scene object makes none here.
		internal T GetComponentIfAny<T>() where T : Component
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return (T)c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject g in Runtime.Subtree(this))
			{
				if (!g.activeInHierarchy) continue;
				T c = g.GetComponentIfAny<T>();
				if (c != null) return c;
			}
			return autoFill ? GetComponent<T>() : null;
		}
		public bool CompareTag(string tag) { return this.tag == tag; }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) found.Add((T)c);
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string methodName) { Runtime.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Runtime.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runtime.Send(this, methodName, value, true, options); }
		/// <summary>
		/// The options argument is ignored and a missing receiver is never reported, while Unity
		/// logs an error under RequireReceiver when no object on the path handles the message.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			for (Transform t = trans; t != null; t = t.parent) Runtime.Send(t.gameObject, methodName, value, true, SendMessageOptions.DontRequireReceiver);
		}
		/// <summary>
		/// As with SendMessageUpwards, options is ignored here and no error is logged for a missing
		/// receiver, unlike Unity.
		/// </summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (GameObject g in Runtime.Subtree(this)) Runtime.Send(g, methodName, value, true, SendMessageOptions.DontRequireReceiver);
		}

		// A path ("A/B/C") starts at an active root; a plain name is searched among all active objects.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			if (parts.Length == 1)
			{
				foreach (GameObject g in Runtime.AllSceneObjects())
					if (g.name == name && g.activeInHierarchy) return g;
				return null;
			}
			foreach (GameObject root in Runtime.roots.ToArray())
			{
				if (root.destroyed || root.name != parts[0] || !root.activeInHierarchy) continue;
				Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && go.activeInHierarchy) Runtime.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Runtime.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float waitUntil;
		internal int waitFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>
	/// The required type is dropped, so AddComponent here adds only the component asked for, while
	/// Unity also adds each required component that is missing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
