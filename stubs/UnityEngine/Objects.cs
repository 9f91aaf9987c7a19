// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and scripts.
// Only the members that src/ and the other stand-ins call; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name = "";

		public string name { get { return object_name; } set { object_name = value; } }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool a_null = (object)a == null || a.destroyed;
			bool b_null = (object)b == null || b.destroyed;
			if (a_null || b_null)
				return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }
		public static void DestroyObject(Object obj, float t = 0) { Engine.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in Engine.Live())
			{
				T c = go.GetComponent<T>();
				if (c != null)
					return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal bool prefab;
		internal bool keep;
		internal List<Component> components = new List<Component>();
		readonly Transform own_transform;

		public GameObject(string name)
		{
			this.name = name;
			own_transform = new Transform();
			own_transform.gameObject = this;
			components.Add(own_transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return own_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>In a scene: not destroyed and not part of a prefab.</summary>
		internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (InScene)
				Engine.Awake(c);
			return c;
		}

		/// <summary>The first component of type T or of a type derived from it.</summary>
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Live())
				if (go.name == name)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Live())
				if (go.tag == tag)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the method of that name, private or not, after the delay in seconds.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call(this, methodName, Time.time + time)); }

		/// <summary>Runs the routine up to its first yield now, then goes on frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			if (co.Step())
				Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 local_position;
		Vector3 local_scale = Vector3.one;
		Transform parent_transform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return local_position; } set { local_position = value; } }
		public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }

		public Vector3 lossyScale
		{
			get { return parent_transform == null ? local_scale : Vector3.Scale(parent_transform.lossyScale, local_scale); }
		}

		/// <summary>World position: the parent's position plus the local position in the parent's scale (no rotation).</summary>
		public Vector3 position
		{
			get
			{
				if (parent_transform == null)
					return local_position;
				return parent_transform.position + Vector3.Scale(parent_transform.lossyScale, local_position);
			}
			set
			{
				if (parent_transform == null)
				{
					local_position = value;
					return;
				}
				Vector3 s = parent_transform.lossyScale;
				Vector3 d = value - parent_transform.position;
				local_position = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		/// <summary>A local point in world space, by the world scale and position (no rotation).</summary>
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 world = position;
				if (parent_transform != null)
					parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		IEnumerator routine;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Step()
		{
			frame = Engine.frame;
			return routine.MoveNext();
		}

		/// <summary>WaitForSeconds waits, a WWW waits for its download, any other value one frame.</summary>
		internal bool Ready()
		{
			object wait = routine.Current;
			if (wait is WaitForSeconds)
				return Time.time >= ((WaitForSeconds)wait).until;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			return Engine.frame > frame;
		}
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}
}
