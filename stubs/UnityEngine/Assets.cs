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

	public class AnimationState
	{
		public bool enabled;
		public float time;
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
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			if (current != null && current != animation) this[current].enabled = false;
			current = animation;
			s.enabled = true;
			return true;
		}
		public void Stop() { if (current != null) this[current].enabled = false; }
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
	}
}
