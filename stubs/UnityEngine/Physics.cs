// Stand-in for Unity: sphere and box colliders, rigidbodies and raycasts, with no gravity.
// See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public class Collision
	{
		public Collider collider;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;

		/// <summary>A ray that starts inside the collider does not hit it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled || !gameObject.activeInHierarchy || !Cast(ray, out hitInfo.distance)) return false;
			return hitInfo.distance <= maxDistance;
		}

		internal abstract bool Cast(Ray ray, out float distance);
		/// <summary>The point of the collider closest to p.</summary>
		internal abstract Vector3 Closest(Vector3 p);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 Center { get { return transform.position + center; } }
		internal float Radius
		{
			get { Vector3 s = transform.localScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}

		internal override bool Cast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 oc = ray.origin - Center;
			float r = Radius, b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - r * r;
			if (c <= 0 || b * b - c < 0) return false;
			distance = -b - (float)Math.Sqrt(b * b - c);
			return distance >= 0;
		}

		internal override Vector3 Closest(Vector3 p) { return Center + (p - Center).normalized * Radius; }
	}

	/// <summary>A box turned by its transform's rotation and scaled by its localScale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 Half { get { return Vector3.Scale(size, transform.localScale) * 0.5f; } }
		Vector3 Middle { get { return transform.position + transform.rotation * Vector3.Scale(center, transform.localScale); } }
		Vector3 ToLocal(Vector3 v) { return Quaternion.Inverse(transform.rotation) * v; }

		internal override bool Cast(Ray ray, out float distance)
		{
			distance = 0;
			Vector3 o = ToLocal(ray.origin - Middle), d = ToLocal(ray.direction), h = Half;
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, ha = { h.x, h.y, h.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(da[i]) < 1e-7f)
				{
					if (oa[i] < -ha[i] || oa[i] > ha[i]) return false;
					continue;
				}
				float t1 = (-ha[i] - oa[i]) / da[i], t2 = (ha[i] - oa[i]) / da[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0) return false;
			distance = near;
			return true;
		}

		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 l = ToLocal(p - Middle), h = Half;
			l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			return Middle + transform.rotation * l;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>
		/// The change goes into velocity at once, as one 0.02-second step of force over mass. Unity
		/// stores the force and applies it at its next physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }
		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			Vector3 turned = transform.rotation * force;
			velocity = velocity + (mode == ForceMode.VelocityChange ? turned : turned * (0.02f / mass));
		}
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (var g in Host.Objects()) foreach (var c in g.components) if (c is Collider k && k.enabled) list.Add(k);
			return list;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			var ray = new Ray(origin, direction);
			// Returns the first collider, in object order, that the ray hits, with that collider's
			// distance. Unity's Physics.Raycast reports the nearest hit.
			foreach (var c in Colliders()) if (c.Raycast(ray, out hitInfo, maxDistance)) return true;
			hitInfo = new RaycastHit();
			return false;
		}

		/// <summary>Moves the bodies by their velocity for 0.02 seconds; a sphere that overlaps a collider is pushed out
		/// with its velocity reflected, and both objects get OnCollisionStay, then OnCollisionExit when they part.</summary>
		internal static void Step()
		{
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var g in Host.Objects())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body == null || body.isKinematic) continue;
				g.transform.position = g.transform.position + body.velocity * 0.02f;
				SphereCollider s = g.GetComponent<SphereCollider>();
				if (s == null || !s.enabled) continue;
				foreach (var other in colliders)
				{
					if (other.owner == g) continue;
					Vector3 c = s.Center, p = other.Closest(c), n = c - p;
					float gap = s.Radius - n.magnitude;
					if (other is SphereCollider o)
					{
						n = c - o.Center;
						gap = s.Radius + o.Radius - n.magnitude;
					}
					if (gap <= 0) continue;
					n = n.magnitude > 1e-6f ? n.normalized : other.transform.rotation * Vector3.up;
					g.transform.position = g.transform.position + n * gap;
					float into = Vector3.Dot(body.velocity, n);
					if (into < 0) body.velocity = body.velocity - n * (2 * into);
					if (!now.Contains((other, s))) now.Add((s, other));
				}
			}
			// No OnCollisionEnter is ever sent here, unlike Unity, which sends it on the first
			// step two colliders touch.
			foreach (var pair in now) Tell(pair, "OnCollisionStay");
			foreach (var pair in touching) if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1))) Tell(pair, "OnCollisionExit");
			touching = now;
		}

		static void Tell((Collider, Collider) pair, string message)
		{
			foreach (var (self, other) in new[] { pair, (pair.Item2, pair.Item1) })
				if (!self.destroyed)
					foreach (var c in self.owner.components.ToArray())
						if (c is MonoBehaviour b) Host.Call(b, message, new Collision { collider = other });
		}
	}
}
