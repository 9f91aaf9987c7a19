// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes, time, screen, input,
// application and debug. Engine is the stand-in's own control surface for the host and the tests.
// Application.systemLanguage is English here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Component> awakes;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<string> scene_order = new List<string>();
		internal static string next_scene;
		internal static string scene = "";
		internal static int frame;

		/// <summary>Seconds of game time in one frame.</summary>
		public const float step = 0.02f;
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		/// <summary>Exceptions thrown by scripts, printed and counted as the engine logs them.</summary>
		public static int errors;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float time;

			public Call(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		/// <summary>Clears every object, scene and clock; the tests call it before each case.</summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			scenes.Clear();
			scene_order.Clear();
			Physics2D.touching.Clear();
			next_scene = null;
			scene = "";
			frame = 0;
			Time.time = 0;
			quit = false;
			errors = 0;
			Debug.last = null;
			Input.Release();
		}

		/// <summary>Registers a builder that makes the objects of a scene (scenes are not files here).</summary>
		public static void AddScene(string name, Action builder)
		{
			scenes[name] = builder;
			if (!scene_order.Contains(name))
				scene_order.Add(name);
		}

		internal static string SceneName(int index) { return scene_order[index]; }
		internal static int SceneIndex(string name) { return scene_order.IndexOf(name); }

		/// <summary>Builds objects as a scene load does: every Awake runs once all are made and set.</summary>
		public static void Build(Action builder)
		{
			List<Component> outer = awakes;
			awakes = new List<Component>();
			try
			{
				builder();
			}
			finally
			{
				List<Component> made = awakes;
				awakes = outer;
				foreach (Component c in made)
					Awake(c);
			}
		}

		/// <summary>A root object outside the scene: it runs nothing until the game clones it.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>The objects of the scene that are active.</summary>
		public static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => go.InScene && go.activeInHierarchy).ToList();
		}

		internal static void Awake(Component c)
		{
			if (awakes != null)
				awakes.Add(c);
			else
				Send(c, "Awake");
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Round(seconds / step));
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !quit; i++)
				Frame();
		}

		static void Frame()
		{
			frame++;
			Time.time += step;
			Input.NextFrame();
			Debug.lines.Clear();
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour b in scripts)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in scripts)
					if (b.started && Runs(b))
						Send(b, method);
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.owner == null)
					coroutines.Remove(co);
				else if (co.Ready() && !Run(co.owner, () => co.Step()))
					coroutines.Remove(co);
			}
			foreach (string method in new[] { "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in scripts)
					if (b.started && Runs(b))
						Send(b, method);
			Physics2D.Step();
			foreach (Call call in invokes.Where(c => c.time <= Time.time).ToList())
			{
				invokes.Remove(call);
				if (call.target != null)
				{
					MethodInfo m = call.target.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					Run(call.target, () => m.Invoke(call.target, null));
				}
			}
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.Key);
			}
			if (next_scene != null)
				LoadScene();
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b != null && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Sends an engine message (Start, Update, OnTriggerEnter2D...) to a component that has it.</summary>
		internal static void Send(Component c, string method, object arg = null)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = m;
			}
			if (m != null)
				Run(c, () => m.Invoke(c, arg == null ? null : new[] { arg }));
		}

		/// <summary>A script's exception is printed and counted, and the frame goes on, as in the engine.</summary>
		static bool Run(Component c, Func<object> action)
		{
			try
			{
				object result = action();
				return result is bool ? (bool)result : false;
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				errors++;
				Debug.Log(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + ")\n" + e.StackTrace);
				return false;
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null)
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void Remove(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform)
					return;
				Send(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform)
				Remove(child.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				Send(c, "OnDestroy");
				c.destroyed = true;
			}
			objects.Remove(go);
		}

		static void LoadScene()
		{
			string name = next_scene;
			next_scene = null;
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keep && !go.prefab)
					Remove(go);
			scene = name;
			Action builder;
			if (scenes.TryGetValue(name, out builder))
				Build(builder);
			else
				Debug.Log("Level '" + name + "' is not registered");
		}

		/// <summary>
		/// Clones an object with its children and every component's fields; references into the
		/// original point at the clone's counterparts. Awake runs on the clone.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3? position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(original, null, map);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue)
				root.transform.position = position.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform))
					Awake((Component)pair.Value);
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.active = original.active;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			if (parent != null)
			{
				go.transform.parent = parent;
				go.transform.localPosition = original.transform.localPosition;
			}
			foreach (Transform child in original.transform)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if ((object)obj != null)
				return map.ContainsKey(obj) ? map[obj] : obj;
			Array array = value as Array;
			if (array == null)
				return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}

	public static class Time
	{
		/// <summary>Game time: it advances by Engine.step each frame, never by the wall clock.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Input
	{
		static bool pressed, was_pressed;
		static bool down, up;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>The host's and tests' pointer: button 0 is held while down is true.</summary>
		public static void Mouse(Vector3 screen, bool button_down)
		{
			mousePosition = screen;
			pressed = button_down;
		}

		internal static void Release() { pressed = was_pressed = down = up = false; }

		internal static void NextFrame()
		{
			down = pressed && !was_pressed;
			up = !pressed && was_pressed;
			was_pressed = pressed;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return Engine.scene; } }
		public static int loadedLevel { get { return Engine.SceneIndex(Engine.scene); } }

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.next_scene = name; }
		public static void LoadLevel(int index) { Engine.next_scene = Engine.SceneName(index); }

		public static void Quit()
		{
			if (!Engine.quit)
				Console.WriteLine("[app] quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("[app] open url " + url); }
	}

	public static class Debug
	{
		public static List<KeyValuePair<Vector3, Vector3>> lines = new List<KeyValuePair<Vector3, Vector3>>();
		internal static string last;

		/// <summary>Prints the message; the same message again in a row is folded, as the console's Collapse does.</summary>
		public static void Log(object message)
		{
			string text = message == null ? "Null" : message.ToString();
			if (text == last)
				return;
			last = text;
			Console.WriteLine(text);
		}

		public static void DrawLine(Vector3 start, Vector3 end) { lines.Add(new KeyValuePair<Vector3, Vector3>(start, end)); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { DrawLine(start, end); }
	}

	public static class GUI
	{
		/// <summary>True on the frame that button 0 goes down inside the rectangle (y from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
