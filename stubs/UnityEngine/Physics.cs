// Stand-in for the Unity engine's physics, plain: bodies move by their velocity (no gravity),
// colliders are axis-aligned boxes, and overlapping boxes get contact messages. Nothing pushes apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		private Vector3 force;

		/// <summary>A force in newtons, applied over the next physics step.</summary>
		public void AddForce(Vector3 force) { this.force += force; }

		internal void Step(float dt)
		{
			velocity += force / mass * dt;
			force = Vector3.zero;
			if (constraints == RigidbodyConstraints.FreezePositionY)
			{
				velocity.y = 0;
			}
			transform.position += velocity * dt;
		}
	}

	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionY = 4
	}

	public abstract class Collider : Component
	{
		internal abstract void GetBounds(out Vector3 min, out Vector3 max);
	}

	/// <summary>An axis-aligned box of size (scaled by the object) around its object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scaled = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(System.Math.Abs(scaled.x), System.Math.Abs(scaled.y), System.Math.Abs(scaled.z)) / 2;
			Vector3 middle = transform.position + Vector3.Scale(center, transform.lossyScale);
			min = middle - half;
			max = middle + half;
		}
	}

	public class Collision
	{
		/// <summary>The other object's box.</summary>
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest box along the ray within maxDistance; a box around the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Vector3 d = direction.normalized;
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.GetBounds(out min, out max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i += 1)
				{
					float o = Axis(origin, i), v = Axis(d, i);
					if (v == 0)
					{
						if (o < Axis(min, i) || o > Axis(max, i)) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (Axis(min, i) - o) / v, t2 = (Axis(max, i) - o) / v;
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter <= exit && enter >= 0 && enter <= maxDistance && (!found || enter < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { point = origin + d * enter, distance = enter, collider = c };
				}
			}
			return found;
		}

		/// <summary>The boxes that touch the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 min, max;
				c.GetBounds(out min, out max);
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(closest, position) <= radius;
			}).ToArray();
		}

		/// <summary>Moves the bodies, then sends OnCollisionEnter on a first overlap of two boxes, one of
		/// them with a Rigidbody, and OnCollisionStay on each later step, to both objects.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.Step(dt);
			}
			List<Collider> colliders = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i += 1)
			{
				for (int j = i + 1; j < colliders.Count; j += 1)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject.doomed || b.gameObject.doomed || a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Overlap(a, b))
					{
						continue;
					}
					now.Add((a, b));
					string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
					Send(a.gameObject, message, b);
					Send(b.gameObject, message, a);
				}
			}
			contacts = now;
		}

		private static void Send(GameObject o, string message, Collider other)
		{
			foreach (Behaviour b in o.components.OfType<Behaviour>().Where(b => b.awoken).ToList())
			{
				Engine.Call(b, message, new Collision { collider = other });
			}
		}

		private static bool Overlap(Collider a, Collider b)
		{
			Vector3 aMin, aMax, bMin, bMax;
			a.GetBounds(out aMin, out aMax);
			b.GetBounds(out bMin, out bMax);
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}

		private static IEnumerable<Collider> Colliders()
		{
			return Object.FindObjectsOfType<Collider>().Where(c => !c.gameObject.doomed);
		}

		private static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}
	}
}
