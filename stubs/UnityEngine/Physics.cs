// Stand-in for the Unity 4 engine (UnityEngine): physics on axis-aligned boxes, with trigger messages
// and rays. Not the engine: a plain replacement with the members that the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;

		internal virtual void bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override void bounds(out Vector3 min, out Vector3 max)
		{
			// Boxes stay axis-aligned and unscaled, ignoring the transform's rotation and scale,
			// unlike Unity's colliders.
			min = transform.position + center - size / 2;
			max = min + size;
		}
	}

	public class CharacterController : Collider
	{
		const float SKIN = 0.01f;

		public Vector3 center;
		public float height = 2;
		public float radius = 0.5f;

		public bool isGrounded { get; private set; }

		internal override void bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 half = new Vector3(radius, height / 2, radius);
			min = transform.position + center - half;
			max = transform.position + center + half;
		}

		/// Moves the object; going down, it stops a skin above the top of a solid collider below it.
		public void Move(Vector3 motion)
		{
			Vector3 min, max;
			bounds(out min, out max);
			float ground = float.NegativeInfinity;
			// Only downward or level motion meets anything. Sideways and upward motion passes
			// through colliders, where Unity's controller stops at walls and ceilings. Move here
			// also returns nothing instead of collision flags.
			if (motion.y <= 0)
			{
				foreach (Collider c in Physics.colliders().Where(c => !c.isTrigger && !Physics.inside(c.transform, transform)))
				{
					Vector3 cMin, cMax;
					c.bounds(out cMin, out cMax);
					bool over = min.x + motion.x < cMax.x && max.x + motion.x > cMin.x && min.z + motion.z < cMax.z && max.z + motion.z > cMin.z;
					if (over && cMax.y <= min.y + 1e-4f && cMax.y + SKIN >= min.y + motion.y - 1e-4f)
					{
						ground = Math.Max(ground, cMax.y);
					}
				}
			}
			isGrounded = ground > float.NegativeInfinity;
			if (isGrounded)
			{
				motion.y = ground + SKIN - min.y;
			}
			transform.position += motion;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>
		/// The vector is added to velocity as it is, where Unity's default force mode scales it by
		/// mass and time step.
		/// </summary>
		public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// Pairs of colliders that overlap, one at least a trigger, as of the last fixed step.
		internal static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		internal static IEnumerable<Collider> colliders()
		{
			return Engine.all<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy);
		}

		internal static bool inside(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
			{
				if (t == root)
				{
					return true;
				}
			}
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		/// The nearest solid collider that the ray enters within distance; a box that holds the
		/// origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			// Triggers are skipped, where Unity 4 raycasts hit them by default.
			foreach (Collider c in colliders().Where(c => !c.isTrigger))
			{
				Vector3 min, max;
				c.bounds(out min, out max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				bool holds = true;
				for (int i = 0; i < 3; i++)
				{
					holds &= o[i] >= lo[i] && o[i] <= hi[i];
					if (Math.Abs(dir[i]) < 1e-6f)
					{
						if (o[i] < lo[i] || o[i] > hi[i])
						{
							exit = float.NegativeInfinity;
						}
						continue;
					}
					float a = (lo[i] - o[i]) / dir[i], b = (hi[i] - o[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (!holds && enter >= 0 && enter <= exit && enter <= distance && (hitInfo.collider == null || enter < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, transform = c.transform, distance = enter };
				}
			}
			return hitInfo.collider != null;
		}

		// Sends OnTriggerEnter and OnTriggerExit to both objects when a pair begins or stops overlapping.
		internal static void step()
		{
			Collider[] all = colliders().ToArray();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Length; i++)
			{
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					// Needs no Rigidbody, where Unity sends trigger messages only when one of the
					// pair has one.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && overlap(a, b))
					{
						now[Math.Min(a.id, b.id) * (long)int.MaxValue + Math.Max(a.id, b.id)] = new[] { a, b };
					}
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			foreach (KeyValuePair<long, Collider[]> pair in now.Where(p => !before.ContainsKey(p.Key)))
			{
				message(pair.Value, "OnTriggerEnter");
			}
			foreach (KeyValuePair<long, Collider[]> pair in before.Where(p => !now.ContainsKey(p.Key)))
			{
				if (pair.Value.All(c => c != null && c.enabled && c.gameObject.activeInHierarchy))
				{
					message(pair.Value, "OnTriggerExit");
				}
			}
		}

		static void message(Collider[] pair, string name)
		{
			Engine.send(pair[0].gameObject, name, pair[1]);
			Engine.send(pair[1].gameObject, name, pair[0]);
		}

		static bool overlap(Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.bounds(out aMin, out aMax);
			b.bounds(out bMin, out bMax);
			return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
		}
	}
}
