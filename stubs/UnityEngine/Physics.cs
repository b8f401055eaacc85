// Stand-in for the Unity engine: 2D physics (Rigidbody2D integration, trigger and collision enter
// and exit by shape overlap, OverlapCircleAll) and the 3D physics types the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		// The outline in world space, or a circle when this is a CircleCollider2D.
		internal virtual Vector2[] WorldPoints() { return new Vector2[0]; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal Vector2 center { get { return transform.position; } }

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		// No sprite to fit: a unit square round the pivot.
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		internal override Vector2[] WorldPoints()
		{
			Vector2[] world = new Vector2[points.Length];
			for (int i = 0; i < points.Length; i++)
				world[i] = transform.TransformPoint(points[i]);
			return world;
		}
	}

	/// <summary>
	/// Empty here; Unity's Collision2D carries the other collider, its object and the contact
	/// points.
	/// </summary>
	public class Collision2D
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
	}

	public static class Physics2D
	{
		internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Colliders())
				if (((1 << c.gameObject.layer) & layerMask) != 0 && Overlap(c, point, radius))
					found.Add(c);
			return found.ToArray();
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in Player.scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D && ((Collider2D)c).enabled)
							list.Add((Collider2D)c);
			return list;
		}

		/// <summary>
		/// Bodies only fall and move; overlapping colliders are never pushed apart as Unity's
		/// solver would do, and there is no mass or drag.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (GameObject g in Player.scene.ToArray())
			{
				Rigidbody2D body = g.activeInHierarchy ? g.GetComponent<Rigidbody2D>() : null;
				if (body == null)
					continue;
				body.velocity += gravity * body.gravityScale * dt;
				body.transform.position += (Vector3)(body.velocity * dt);
			}

			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Overlap(colliders[i], colliders[j]))
					{
						var pair = (colliders[i], colliders[j]);
						now.Add(pair);
						if (!touching.Contains(pair))
							entered.Add(pair);
					}
			List<(Collider2D, Collider2D)> left = new List<(Collider2D, Collider2D)>();
			foreach (var pair in touching)
				if (!now.Contains(pair))
					left.Add(pair);
			touching = now;

			// Messages go to any overlapping pair, with or without a Rigidbody2D; Unity sends
			// contact messages only when at least one of the two has one.
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Message(a, "OnTriggerEnter2D", b);
					Message(b, "OnTriggerEnter2D", a);
				}
				else
				{
					Message(a, "OnCollisionEnter2D", new Collision2D());
					Message(b, "OnCollisionEnter2D", new Collision2D());
				}
			}
			// Only triggers get an exit message; Unity also sends OnCollisionExit2D when colliding
			// shapes part.
			foreach (var (a, b) in left)
				if (a.isTrigger || b.isTrigger)
				{
					Message(a, "OnTriggerExit2D", b);
					Message(b, "OnTriggerExit2D", a);
				}
		}

		static void Message(Collider2D to, string message, object other)
		{
			if (to)
				to.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			if (ca != null)
				return Overlap(b, ca.center, ca.worldRadius);
			if (cb != null)
				return Overlap(a, cb.center, cb.worldRadius);
			Vector2[] pa = a.WorldPoints(), pb = b.WorldPoints();
			if (pa.Length == 0 || pb.Length == 0)
				return false;
			if (Inside(pa[0], pb) || Inside(pb[0], pa))
				return true;
			for (int i = 0; i < pa.Length; i++)
				for (int j = 0; j < pb.Length; j++)
					if (Cross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length]))
						return true;
			return false;
		}

		static bool Overlap(Collider2D c, Vector2 center, float radius)
		{
			CircleCollider2D circle = c as CircleCollider2D;
			if (circle != null)
				return Vector3.Distance(circle.center, center) <= circle.worldRadius + radius;
			Vector2[] p = c.WorldPoints();
			if (p.Length == 0)
				return false;
			if (Inside(center, p))
				return true;
			for (int i = 0; i < p.Length; i++)
				if (DistanceToSegment(center, p[i], p[(i + 1) % p.Length]) <= radius)
					return true;
			return false;
		}

		static bool Inside(Vector2 point, Vector2[] polygon)
		{
			bool inside = false;
			for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
				if ((polygon[i].y > point.y) != (polygon[j].y > point.y) &&
				    point.x < (polygon[j].x - polygon[i].x) * (point.y - polygon[i].y) / (polygon[j].y - polygon[i].y) + polygon[i].x)
					inside = !inside;
			return inside;
		}

		static float Side(Vector2 a, Vector2 b, Vector2 p) { return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x); }

		static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			float d1 = Side(c, d, a), d2 = Side(c, d, b), d3 = Side(a, b, c), d4 = Side(a, b, d);
			return d1 * d2 <= 0f && d3 * d4 <= 0f && !(d1 == 0f && d2 == 0f && d3 == 0f && d4 == 0f);
		}

		static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector3 ab = b - a;
			float length = Vector3.Dot(ab, ab);
			float t = length == 0f ? 0f : Mathf.Clamp(Vector3.Dot(p - a, ab) / length, 0f, 1f);
			return Vector3.Distance(p, (Vector3)a + ab * t);
		}
	}
}
