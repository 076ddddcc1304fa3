// Stand-in for Unity's physics (not Unity's code): Rigidbody, box and sphere colliders with world bounds from the transform, Ray, RaycastHit and Physics.SphereCastAll; bodies move to their MovePosition target and by velocity each fixed step and OnTriggerEnter goes to both objects when a trigger's bounds begin to overlap. No gravity, forces or contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		internal Vector3? m_MoveTarget;

		public Vector3 velocity { get; set; }

		public void MovePosition(Vector3 position) { m_MoveTarget = position; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		public Bounds bounds => WorldBounds();

		internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>The axis-aligned box around the eight corners through the transform.</summary>
		internal override Bounds WorldBounds()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }

		public float radius { get; set; } = 0.5f;

		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 direction => m_Direction;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }

		/// <summary>
		/// This is always the collider's own transform; Unity gives the attached Rigidbody's
		/// transform when there is one.
		/// </summary>
		public Transform transform => collider.transform;

		public Vector3 point { get; internal set; }

		public float distance { get; internal set; }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();

		private static bool Live(Collider c) => !c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy;

		/// <summary>
		/// Every active collider whose bounds, grown by the radius, the ray meets within maxDistance;
		/// those already touching at the start have distance 0.
		/// </summary>
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in EngineLoop.s_Colliders)
			{
				if (!Live(c))
					continue;
				Bounds b = c.bounds;
				// The hit test is the ray against each collider's axis-aligned world bounds, grown
				// by the radius on every axis. A sphere, or a rotated box, is therefore hit at its
				// box corners too, whereas Unity sweeps the exact sphere against each collider's
				// real shape.
				Vector3 min = b.min - Vector3.one * radius;
				Vector3 max = b.max + Vector3.one * radius;
				float enter = 0f, exit = maxDistance;
				bool hit = true;
				for (int axis = 0; axis < 3 && hit; axis++)
				{
					float o = ray.origin[axis], d = ray.direction[axis];
					if (Math.Abs(d) < 1e-8f)
					{
						hit = o >= min[axis] && o <= max[axis];
						continue;
					}
					float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					hit = enter <= exit;
				}
				if (hit)
					hits.Add(new RaycastHit { collider = c, distance = enter, point = enter > 0f ? ray.origin + ray.direction * enter : Vector3.zero });
			}
			return hits.ToArray();
		}

		/// <summary>One fixed step: bodies move, then triggers whose bounds began to overlap are reported to both sides.</summary>
		internal static void Simulate(float dt)
		{
			// Velocity is applied unchanged, with no gravity, drag or collision response; Unity's
			// Rigidbody has gravity on by default.
			foreach (Rigidbody rb in EngineLoop.s_Bodies.ToArray())
			{
				if (rb.m_Destroyed || !rb.gameObject.activeInHierarchy)
					continue;
				if (rb.m_MoveTarget.HasValue)
					rb.transform.position = rb.m_MoveTarget.Value;
				rb.transform.position += rb.velocity * dt;
				rb.m_MoveTarget = null;
			}
			List<Collider> colliders = EngineLoop.s_Colliders.FindAll(Live);
			Bounds[] bounds = colliders.ConvertAll(c => c.bounds).ToArray();
			Rigidbody[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> began = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				if (bodies[i] == null)
					continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					if (j == i || (bodies[j] != null && j < i) || bodies[j] == bodies[i])
						continue;
					if (!colliders[i].isTrigger && !colliders[j].isTrigger)
						continue;
					if (!bounds[i].Intersects(bounds[j]))
						continue;
					(Collider, Collider) pair = (colliders[i], colliders[j]);
					now.Add(pair);
					if (!s_Overlaps.Contains(pair))
						began.Add(pair);
				}
			}
			s_Overlaps.Clear();
			s_Overlaps.UnionWith(now);
			// Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay each step and
			// OnTriggerExit when a pair stops overlapping.
			foreach ((Collider a, Collider b) in began)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		private static void SendTrigger(Collider self, Collider other)
		{
			if (!self || !other)
				return;
			GameObject go = self.gameObject;
			Rigidbody rb = self.attachedRigidbody;
			EngineLoop.SendToObject(go, EngineLoop.Msg.OnTriggerEnter, other);
			if (rb != null && rb.gameObject != go)
				EngineLoop.SendToObject(rb.gameObject, EngineLoop.Msg.OnTriggerEnter, other);
		}

	}
}
