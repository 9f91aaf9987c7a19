// Stand-in for the Unity engine (UnityEngine): 2D box colliders, ray casts and the enter
// messages (OnTriggerEnter2D, OnCollisionEnter2D). No forces: objects move only as scripts move them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Rect WorldRect() { return new Rect(); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		internal override Rect WorldRect()
		{
			Vector3 s = transform.lossyScale;
			float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
			Vector3 p = transform.position;
			return new Rect(p.x + center.x * s.x - w / 2, p.y + center.y * s.y - h / 2, w, h);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D
	{
		internal static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.Live())
				foreach (Component c in go.components)
					if (c is Collider2D && ((Collider2D)c).enabled)
						all.Add((Collider2D)c);
			return all;
		}

		/// <summary>
		/// A zero direction hits the collider that holds the point; another direction hits the
		/// nearest collider along the ray.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// Unlike Unity's RaycastHit2D, the hit here carries only the collider, with no point,
			// normal or distance.
			RaycastHit2D hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (Collider2D c in Colliders())
			{
				float d = Distance(c.WorldRect(), origin, direction);
				if (d < best)
				{
					best = d;
					hit.collider = c;
				}
			}
			return hit;
		}

		static float Distance(Rect r, Vector2 o, Vector2 dir)
		{
			float near = 0, far = float.MaxValue;
			if (!Slab(r.x, r.x + r.width, o.x, dir.x, ref near, ref far) || !Slab(r.y, r.y + r.height, o.y, dir.y, ref near, ref far))
				return float.MaxValue;
			return near;
		}

		static bool Slab(float min, float max, float o, float d, ref float near, ref float far)
		{
			if (d == 0)
				return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		static bool Overlap(Rect a, Rect b)
		{
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		/// <summary>Two colliders that begin to overlap send the enter message to both objects.</summary>
		internal static void Step()
		{
			// Only enter messages are sent here, and neither object needs a Rigidbody2D; Unity
			// also sends stay and exit messages and needs a Rigidbody2D on one of the two objects.
			List<Collider2D> all = Colliders();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !Overlap(a.WorldRect(), b.WorldRect()))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			touching = now;
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			if (self == null || other == null)
				return;
			object arg;
			string message;
			if (self.isTrigger || other.isTrigger)
			{
				message = "OnTriggerEnter2D";
				arg = other;
			}
			else
			{
				Rect a = self.WorldRect(), b = other.WorldRect();
				Vector2 point = new Vector2((Math.Max(a.x, b.x) + Math.Min(a.x + a.width, b.x + b.width)) / 2,
					(Math.Max(a.y, b.y) + Math.Min(a.y + a.height, b.y + b.height)) / 2);
				message = "OnCollisionEnter2D";
				arg = new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point } } };
			}
			// Disabled scripts get no message here, while Unity sends trigger messages to disabled
			// MonoBehaviours too.
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
					Engine.Send(c, message, arg);
		}
	}
}
