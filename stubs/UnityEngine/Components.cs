// Stand-in for Unity's assets and plain components (animation, audio, particles, renderers, text, GUI,
// PlayerPrefs, Debug, Resources) and for the phone's Java side (AndroidJavaClass, AndroidJavaObject).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, time;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing != null && playing.name == name; }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip };
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() { return Play(states.Values.Where(s => s.clip == clip).Select(s => s.name).FirstOrDefault()); }
		public bool Play(string name)
		{
			playing = this[name];
			if (playing != null) playing.time = 0;
			return playing != null;
		}
		public void Stop() { playing = null; }

		// a playing state advances with the frames times its speed, sending each event it passes
		void Update()
		{
			AnimationState s = playing;
			if (s == null) return;
			float from = s.time, to = from + Time.deltaTime * s.speed;
			bool end = to >= s.clip.length;
			s.time = to;
			foreach (AnimationEvent e in s.clip.events.ToArray())
				if (e.time >= from && (e.time < to || end && e.time <= s.clip.length))
					SendMessage(e.functionName, e.floatParameter, SendMessageOptions.DontRequireReceiver);
			if (end && playing == s) { playing = null; s.time = 0; }
		}

		internal override void Cloned()
		{
			states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Key, clip = p.Value.clip, speed = p.Value.speed });
			playing = null;
		}
	}

	public class AudioClip : Object { }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop, isPlaying;
		public float volume = 1, pitch = 1;
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// In this stub Play and its overloads only set isPlaying, and the flag stays true until
		/// Pause or Stop; in Unity, isPlaying turns false on its own when a clip finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Play(ulong delay) { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float playbackSpeed = 1, startSpeed = 5;
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Cloned() { material = new Material { color = material.color }; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect, textureRect;
		/// <summary>
		/// In this stub the pivot is ignored, unlike Unity, which keeps it in the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect, textureRect = rect, name = texture.name };
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static int depth;
		public static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, Texture>(position, image)); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// In this stub Save does nothing and the values live only in memory, unlike Unity, which
		/// writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// the art is missing: every load gives a blank placeholder of the type asked for, named by its path
	public static class Resources
	{
		/// <summary>
		/// In this stub a path with no asset still gives a blank object, unlike Unity, whose
		/// Resources.Load returns null then.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			if (Engine.constructing) throw new UnityException("Resources.Load is not allowed in a component's constructor: call it in Awake or Start");
			Texture2D texture = new Texture2D(64, 64) { name = path };
			if (type == typeof(Texture2D)) return texture;
			if (type == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
			if (type == typeof(GameObject)) return Load(path);
			Object o = (Object)Activator.CreateInstance(type);
			o.name = path;
			return o;
		}

		// the effect prefabs: a blank object with a ParticleSystem, outside the scene
		public static Object Load(string path)
		{
			GameObject prefab = new GameObject(path, false);
			prefab.Add(new ParticleSystem());
			return prefab;
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		/// <summary>
		/// In this stub Call only logs the call, unlike Unity, which invokes the Java method.
		/// </summary>
		public void Call(string methodName, params object[] args) { Debug.Log("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { Debug.Log("Java: class " + className); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return (T)(object)new AndroidJavaObject(className + "." + methodName + "()");
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}
}
