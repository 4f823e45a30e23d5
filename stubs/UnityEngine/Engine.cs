// Stand-in for Unity's engine services: Time, Application, Random, Debug, Input, Screen,
// PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// A fixed frame step of 1/60 s, scaled by timeScale.
	public static class Time
	{
		public const float FrameStep = 1f / 60f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }
		// Unscaled: what a real clock shows.
		public static float realtimeSinceStartup { get; private set; }
		public static float unscaledDeltaTime { get { return frameCount == 0 ? 0 : FrameStep; } }

		internal static void Reset()
		{
			deltaTime = 0; time = 0; frameCount = 0; realtimeSinceStartup = 0;
			timeScale = 1f; fixedDeltaTime = 0.02f;
		}
		internal static void Advance()
		{
			frameCount++;
			// Every frame is the same fixed step, and realtimeSinceStartup grows by that step
			// rather than by a clock, unlike Unity, where both follow the real frame time.
			deltaTime = FrameStep * timeScale;
			time += deltaTime;
			realtimeSinceStartup += FrameStep;
		}
		static Time() { Reset(); }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		// The data folder comes from the host's setting.
		public static string persistentDataPath { get; set; }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		/// <summary>
		/// Always Android here; Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; }
		public static void LoadLevel(int index) { Runtime.LoadLevelNow(index); }
		public static void LoadLevel(string name) { Runtime.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Runtime.LoadLevelAsync(index); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers, unlike Unity, which seeds itself
		/// differently each run.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random(value); } }
		// The top is excluded, as in Unity.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// This never returns max, since NextDouble stays below 1; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		/// <summary>
		/// Does nothing here; Unity pauses the editor.
		/// </summary>
		public static void Break() { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum KeyCode { R, LeftShift, Mouse2 }

	// The pointer and the held keys are set by the host between frames; Down/Up are the edges seen
	// by this frame. The button "Fire1" is the pointer, "Fire3" the middle button (Mouse2).
	public static class Input
	{
		static bool held, previous, current;
		static KeyCode[] keys, keysBefore, keysNow;
		public static Vector3 mousePosition { get; set; }
		public static LocationService location { get; private set; }
		public static bool mouseHeld { set { held = value; } }
		public static KeyCode[] keysHeld { set { keys = value; } }
		public static bool GetMouseButton(int button) { return button == 0 && current; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current && !previous; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !current && previous; }
		public static bool GetKey(KeyCode key) { return Array.IndexOf(keysNow, key) >= 0; }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && Array.IndexOf(keysBefore, key) < 0; }
		/// <summary>
		/// Any name but Fire1 reads the Mouse2 key, so an unknown name gives a value here where
		/// Unity throws.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" ? GetMouseButton(0) : GetKey(KeyCode.Mouse2); }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonDown(0) : GetKeyDown(KeyCode.Mouse2); }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonUp(0) : !GetKey(KeyCode.Mouse2) && Array.IndexOf(keysBefore, KeyCode.Mouse2) >= 0; }
		internal static void BeginFrame() { previous = current; current = held; keysBefore = keysNow; keysNow = keys; }
		internal static void Reset() { held = previous = current = false; keys = keysBefore = keysNow = new KeyCode[0]; mousePosition = Vector3.zero; location = new LocationService(); }
		static Input() { Reset(); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 576; } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		/// <summary>
		/// Nothing in this class stores a value, so this returns defaultValue for every key; Unity
		/// returns what was saved for it.
		/// </summary>
		public static float GetFloat(string key, float defaultValue) { float v; return floats.TryGetValue(key, out v) ? v : defaultValue; }
		internal static void Reset() { floats.Clear(); }
	}

	// Loads from the Resources folder beside the program. A data table with no file is null, as in
	// Unity; missing art (textures, sounds, models, effects) is a blank placeholder of its type.
	public static class Resources
	{
		public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		// The host's prefabs whose contents the code relies on, by path.
		public static void Add(string path, Object prefab) { prefabs[path] = prefab; }
		internal static void Reset() { prefabs.Clear(); }

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object added;
			if (prefabs.TryGetValue(path, out added)) return added;
			foreach (string ext in new[] { ".bytes", ".txt" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			string leaf = Path.GetFileName(path);
			Type type = systemTypeInstance ?? PlaceholderType(path);
			if (type == typeof(GameObject)) { GameObject prefab = Runtime.Prefab(leaf); return prefab; }
			if (type == typeof(AudioClip)) return new AudioClip { name = leaf };
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D { name = leaf };
			return null;
		}

		static Type PlaceholderType(string path)
		{
			if (path.StartsWith("Sound/")) return typeof(AudioClip);
			if (path.StartsWith("Tex/")) return typeof(Texture2D);
			if (path.StartsWith("CharModel/") || path.StartsWith("MapModel/") || path.StartsWith("Prefab/")) return typeof(GameObject);
			return null;
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}
}
