// Stand-in for Unity's assets and the components that show them: TextAsset, Texture, AudioClip,
// AudioSource, Material, Renderer, Animation. Art is blank; what the callers read back is kept.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class AudioClip : Object
	{
		// A blank clip lasts one second.
		public float length { get { return 1f; } }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float pitch = 1f;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture { get; set; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(1, 1, 1, 1); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class MaterialPropertyBlock
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void AddColor(string name, Color value) { colors[name] = value; }
	}

	public class Renderer : Component
	{
		Material mat = new Material();
		public Material material { get { return mat; } set { mat = value; } }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
	}

	public enum WrapMode { Default, Once, Loop, ClampForever }
	public enum PlayMode { StopSameLayer, StopAll }

	// A clip's state: its time runs from when it was played; a clip that does not loop or clamp
	// stops at its end.
	public class AnimationState
	{
		bool on;
		float startedAt;
		public float length { get { return 1f; } }
		public WrapMode wrapMode;
		public float time { get { return on ? Time.time - startedAt : 0; } set { startedAt = Time.time - value; } }
		public bool enabled
		{
			get { return on && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || time <= length); }
			set { on = value; if (value) startedAt = Time.time; }
		}
	}

	// Clips are engine data: on a scene object or placeholder any clip asked for is a blank clip of
	// one second. Playing a clip enables its state and rewinds it.
	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states;
		public bool playAutomatically = true;
		string current;

		public AnimationState this[string name]
		{
			get
			{
				if (states == null) states = new Dictionary<string, AnimationState>();
				AnimationState s;
				if (!states.TryGetValue(name, out s) && gameObject.autoFill) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return Play(current ?? "Take 001"); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			if (current != null && current != animation) this[current].enabled = false;
			current = animation;
			s.enabled = true;
			return true;
		}
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Stop() { if (current != null) this[current].enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
	}

	public class ParticleSystem : Component
	{
		public float startDelay;
	}

	public class TrailRenderer : Renderer { }

	// The view through a camera: the screen (Screen.width x Screen.height) maps to rays from it,
	// perspective or orthographic; a camera tagged MainCamera is Camera.main.
	public class Camera : Behaviour
	{
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.AllSceneObjects())
				{
					Camera c = go.GetComponentIfAny<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy && go.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		// The point on the plane one unit ahead (perspective) or on the camera's plane (orthographic).
		Vector3 View(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			float x = screen.x / Screen.width * 2 - 1, y = screen.y / Screen.height * 2 - 1;
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3(x * h * aspect, y * h, 0);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = View(position);
			Quaternion r = transform.rotation;
			if (orthographic) return new Ray(transform.position + r * v, r * Vector3.forward);
			return new Ray(transform.position, r * new Vector3(v.x, v.y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = (float)Screen.width / Screen.height;
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float x = orthographic ? p.x : p.x / p.z, y = orthographic ? p.y : p.y / p.z;
			return new Vector3((x / (h * aspect) + 1) / 2 * Screen.width, (y / h + 1) / 2 * Screen.height, p.z);
		}
	}
}
