// Stand-in for the Unity engine's player loop: scenes, frames, time, input, screen and application.
// Engine is the stand-in's own driver: the example registers its scenes here and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool loading;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static object pendingLevel;
		internal static bool constructing;

		public static void AddScene(string name, Action build)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
			else scenes[i] = new KeyValuePair<string, Action>(name, build);
		}

		public static void Reset()
		{
			DestroyAll();
			pendingLevel = null;
			Time.frame = Time.levelStart = 0;
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.LinuxPlayer;
			Screen.width = 960;
			Input.Clear();
			PlayerPrefs.DeleteAll();
			GooglePlayCenterWrapper.SignOut();
			Random.InitState(1);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
		}

		/// <summary>
		/// In this stub a frame calls only Start, Update, LateUpdate and OnGUI, unlike Unity, which
		/// also calls FixedUpdate.
		/// </summary>
		public static void Frame()
		{
			if (pendingLevel != null) Load();
			Behaviour[] all = objects.SelectMany(g => g.components).OfType<Behaviour>().ToArray();
			foreach (Behaviour b in all)
				if (Live(b) && !b.started) { b.started = true; Call(b, "Start", null); }
			foreach (string step in new[] { "Update", "LateUpdate" })
				foreach (Behaviour b in all)
					if (Live(b) && b.started) Call(b, step, null);
			GUI.drawn.Clear();
			foreach (Behaviour b in all)
				if (Live(b) && b.started) Call(b, "OnGUI", null);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			Time.frame++;
			Input.EndFrame();
		}

		public static void Quit()
		{
			foreach (Component c in objects.SelectMany(g => g.components).ToArray()) Call(c, "OnApplicationQuit", null);
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Load()
		{
			int index = pendingLevel is string ? scenes.FindIndex(s => s.Key == (string)pendingLevel) : (int)pendingLevel;
			pendingLevel = null;
			if (index < 0 || index >= scenes.Count) { Debug.Log("Level couldn't be loaded: not registered"); return; }
			DestroyAll();
			Time.levelStart = Time.frame;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) AwakeTree(g);
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Awake(c);
			foreach (Transform child in g.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake", null);
		}

		static void DestroyAll()
		{
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			destroyQueue.Clear();
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in g.components.ToArray()) if (c.awoken) Call(c, "OnDestroy", null);
			g.transform.SetParent(null);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
		}

		// Calls a method by name on a component (public or private), with no argument or one converted to its parameter's type.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1 && value != null)
				args[0] = ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType);
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Exception x = e.InnerException;
				Debug.Log(x.GetType().Name + ": " + x.Message + " in " + c.GetType().Name + "." + name + (x.StackTrace ?? "").Split('\n')[0]);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		// a new component; Unity forbids Resources.Load in its constructor
		internal static Component Create(Type type)
		{
			constructing = true;
			try { return (Component)Activator.CreateInstance(type); }
			finally { constructing = false; }
		}

		// Object.Instantiate: clones the object with its children and components at the root
		internal static Object Clone(Object original, Action<Transform> place)
		{
			Component comp = original as Component;
			GameObject source = comp ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneTree(source, null, map, made);
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			if (place != null) place(copy.transform);
			foreach (Component c in made) Remap(c, map);
			if (!loading) AwakeTree(copy);
			return comp ? map[comp] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
			g.tag = source.tag;
			g.active = source.active;
			Transform t = g.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			t.SetParent(parent);
			map[source] = g;
			map[source.transform] = t;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = g.Add(Create(c.GetType()));
				foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(n, f.GetValue(c));
				n.Cloned();
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, t, map, made);
			return g;
		}

		// the fields Unity keeps in a copy: all of an engine component's, the public ones of a script
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			// In this stub private fields marked SerializeField are not carried into a clone,
			// unlike Unity's Instantiate. A public script field of any type is set to the same
			// reference as in the original.
			bool engine = type.Assembly == typeof(Engine).Assembly && type.Namespace == "UnityEngine";
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && (engine || f.IsPublic))
						yield return f;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object v = f.GetValue(c);
				Object o = v as Object;
				if ((object)o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
				Array a = v as Array;
				if (a != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
				{
					Array n = (Array)a.Clone();
					for (int i = 0; i < n.Length; i++)
					{
						Object e = n.GetValue(i) as Object;
						if ((object)e != null && map.ContainsKey(e)) n.SetValue(map[e], i);
					}
					f.SetValue(c, n);
				}
			}
		}
	}

	public static class Time
	{
		// a step of 1/32 s keeps every time exact in a float
		public const float deltaTime = 1 / 32f;
		internal static int frame, levelStart;
		/// <summary>
		/// In this stub time is frames times a fixed 1/32 s, so 64 frames always make exactly 2 s,
		/// unlike Unity, where frame lengths vary.
		/// </summary>
		public static float time { get { return frame * deltaTime; } }
		public static float timeSinceLevelLoad { get { return (frame - levelStart) * deltaTime; } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// In this stub OpenURL only logs the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// In this stub these are plain fields that anyone can assign, and Reset restores width to
		/// 960; in Unity they are read-only and report the real display.
		/// </summary>
		public static int width = 960, height = 640;
		public static ScreenOrientation orientation;
	}

	public enum KeyCode { None, Escape, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static List<Touch> touches = new List<Touch>();

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed != mouse[button]) (pressed ? mouseDown : mouseUp)[button] = true;
			mouse[button] = pressed;
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) keys.Add(key);
			else if (keys.Remove(key)) keysUp.Add(key);
		}

		public static void SetTouches(params Touch[] t) { touches = t.ToList(); }

		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
			keysUp.Clear();
			touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
		}

		internal static void Clear()
		{
			EndFrame();
			Array.Clear(mouse, 0, 3);
			keys.Clear();
			touches.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
