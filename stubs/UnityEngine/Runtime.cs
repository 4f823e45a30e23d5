// Stand-in for Unity's player loop: frames, lifecycle calls, coroutines, SendMessage, Destroy,
// Instantiate and level loading. The host registers the levels and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		static readonly List<Behaviour> deferredAwake = new List<Behaviour>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<string, int> levelIndex = new Dictionary<string, int>();
		static readonly List<KeyValuePair<int, AsyncOperation>> pendingLoads = new List<KeyValuePair<int, AsyncOperation>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int loading;
		static float fixedTime;

		public static IList<GameObject> Roots { get { return roots.AsReadOnly(); } }

		// A root made here stands in for a scene object: lookups below it make what is missing.
		public static GameObject SceneObject(string name) { return new GameObject(name, true, false); }
		// A prefab: an asset outside the scene that stands in for its contents like a scene object.
		public static GameObject Prefab(string name) { return new GameObject(name, true, true); }

		public static void RegisterLevel(int index, string name, Action build)
		{
			levels[index] = build;
			levelIndex[name] = index;
		}

		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) DestroyNow(root);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
			deferredAwake.Clear(); levels.Clear(); levelIndex.Clear(); pendingLoads.Clear();
			loading = 0; fixedTime = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Physics.Reset();
			Resources.Reset();
			GUI.Reset();
			UIItemSlot.Reset();
			RenderSettings.fog = false;
		}

		// One frame, in Unity's order.
		public static void Step()
		{
			Time.Advance();
			Input.BeginFrame();
			foreach (KeyValuePair<int, AsyncOperation> load in pendingLoads.ToArray())
			{
				pendingLoads.Remove(load);
				LoadLevelNow(load.Key);
				load.Value.done = true;
			}
			fixedTime += Time.deltaTime;
			// Every fixed step owed since the last frame runs with no cap, so one long frame can
			// run many FixedUpdate calls; Unity caps this catch-up with Time.maximumDeltaTime.
			while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.Simulate();
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runnable(b) && !b.started) { b.started = true; Call(b, "Start"); }
			CallAll("Update");
			ResumeCoroutines(false);
			CallAll("LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, at
			// least for layout and repaint.
			GUI.BeginPass();
			CallAll("OnGUI");
			GUI.EndPass();
			ResumeCoroutines(true);
			foreach (KeyValuePair<float, Object> d in destroyQueue.ToArray())
				if (d.Key <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Value); }
		}

		static bool Runnable(MonoBehaviour b) { return b.awoken && !b.destroyed && b.enabled && b.go.activeInHierarchy; }

		static void CallAll(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runnable(b) && b.started) Call(b, method);
		}

		static MethodInfo FindMethod(Type type, string name, Type argType, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + (withArg ? (argType == null ? "null" : argType.FullName) : "-");
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (withArg && ps.Length == 1 && (argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))))
					{
						if (found == null || (found.GetParameters().Length == 0 && ps.Length == 1)) found = m;
					}
				}
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		// Calls a lifecycle method, if the script has one. Exceptions are logged, as Unity does.
		internal static void Call(Behaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method, null, false);
			if (m != null) Invoke(m, b, null);
		}

		static void Invoke(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Send(GameObject go, string method, object value, bool withValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || !(c is MonoBehaviour)) continue;
					MethodInfo m = FindMethod(c.GetType(), method, value == null ? null : value.GetType(), withValue);
					if (m == null) continue;
					received = true;
					Invoke(m, c, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(go, list);
			return list;
		}
		static void AddSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.transform.children.ToArray())
				if (!c.destroyed) AddSubtree(c.go, list);
		}

		internal static List<GameObject> AllSceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				if (!root.destroyed) AddSubtree(root, list);
			return list;
		}

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (loading > 0) deferredAwake.Add(b);
			else if (c.go.activeInHierarchy) Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null) behaviours.Add(m);
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		// Applies a change of active flags or parent, then gives each object whose state changed
		// its Awake/OnEnable or OnDisable, and stops the coroutines of what went inactive.
		internal static void ChangeActive(GameObject go, Action change)
		{
			List<GameObject> nodes = Subtree(go);
			bool[] before = new bool[nodes.Count];
			for (int i = 0; i < nodes.Count; i++) before[i] = nodes[i].activeInHierarchy;
			change();
			for (int i = 0; i < nodes.Count; i++)
			{
				bool after = nodes[i].activeInHierarchy;
				if (after == before[i]) continue;
				foreach (Component c in nodes[i].components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.destroyed) continue;
					if (after)
					{
						if (!b.awoken) { if (loading > 0) { if (!deferredAwake.Contains(b)) deferredAwake.Add(b); } else Wake(b); }
						else if (b.enabled) Call(b, "OnEnable");
					}
					else if (b.awoken)
					{
						if (b.enabled) Call(b, "OnDisable");
						if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
					}
				}
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			// While a level is being built, Destroy with no delay acts at once, running OnDisable
			// and OnDestroy inside the build; Unity defers it to the end of the frame.
			if (loading > 0 && t <= 0) { DestroyNow(obj); return; }
			destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> nodes = Subtree(go);
				foreach (GameObject g in nodes)
					foreach (Component c in g.components.ToArray()) DestroyComponent(c, g.activeInHierarchy);
				foreach (GameObject g in nodes) g.destroyed = true;
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				DestroyComponent(comp, comp.go.activeInHierarchy);
				comp.go.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && !b.destroyed)
			{
				if (active && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
				MonoBehaviour m = b as MonoBehaviour;
				if (m != null) { StopCoroutines(m); behaviours.Remove(m); }
			}
			c.destroyed = true;
		}

		internal static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneNode(go ?? comp.go, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.name = (go ?? comp.go).name + "(Clone)";
			List<GameObject> nodes = Subtree(clone);
			foreach (GameObject n in nodes) n.isAsset = false;
			roots.Add(clone);
			foreach (GameObject n in nodes)
				if (n.activeInHierarchy)
					foreach (Component c in n.components.ToArray())
						if (c is Behaviour) { if (loading > 0) deferredAwake.Add((Behaviour)c); else Wake((Behaviour)c); }
			return go != null ? (Object)clone : map[comp];
		}

		static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, src.autoFill, true);
			dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				if (child.destroyed) continue;
				GameObject nc = CloneNode(child.go, map);
				nc.transform.Reparent(dst.transform);
			}
			return dst;
		}

		// Copies what Unity serializes: public fields of scripts; all fields of the stand-ins' own
		// components. References into the copied hierarchy are re-pointed to the copy.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Runtime).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public fields of scripts are never copied, even ones marked with
					// SerializeField, which Unity does copy.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!stub && !f.IsPublic)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			// Any other reference, such as a list or a plain class instance, is shared between
			// original and clone, while Unity gives the clone its own copy of serializable lists
			// and classes.
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y;
				co.waitFrame = Time.frameCount + 1;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.waitUntil = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.wait;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (y is WaitForSeconds) return Time.time >= co.waitUntil;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is WWW) return ((WWW)y).isDone && Time.frameCount >= co.waitFrame;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			return Time.frameCount >= co.waitFrame;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { Finish(co); continue; }
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner) Finish(co);
		}

		internal static void LoadLevel(string name)
		{
			int index;
			if (!levelIndex.TryGetValue(name, out index)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			LoadLevelNow(index);
		}

		internal static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			pendingLoads.Add(new KeyValuePair<int, AsyncOperation>(index, op));
			return op;
		}

		// Destroys every root not kept by DontDestroyOnLoad, then builds the level. Awake and
		// OnEnable run once the whole level exists, as when Unity loads a scene.
		internal static void LoadLevelNow(int index)
		{
			Action build;
			if (!levels.TryGetValue(index, out build)) { Debug.LogError("Level " + index + " couldn't be loaded"); return; }
			foreach (GameObject root in roots.ToArray())
				if (!root.keep) DestroyNow(root);
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading > 0) return;
			Behaviour[] wake = deferredAwake.ToArray();
			deferredAwake.Clear();
			foreach (Behaviour b in wake)
				if (!b.destroyed && b.go.activeInHierarchy) Wake(b);
		}
	}
}
