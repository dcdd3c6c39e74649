// Stand-in for Unity's physics (Collider, Rigidbody, Collision, RaycastHit, Physics), written from
// the scripts' calls and Unity's documented behaviour; not Unity's code and not a physics engine.
// Every collider is an axis-aligned box around its object; each fixed step moves the bodies,
// pushes solid bodies out of solid boxes and sends the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The box's size and centre in the object's scale, as the scene sets them.</summary>
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>The body that carries this collider: on its object or a parent.</summary>
		public new Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		internal Vector3 Min { get { return Centre - Half; } }
		internal Vector3 Max { get { return Centre + Half; } }
		internal Vector3 Centre { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		internal Vector3 Half
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		[NonSerialized] internal Vector3 force;

		public void AddForce(Vector3 f) { force += f; }

		/// <summary>Casts the body's box (its point when it has no collider) along direction; solid boxes stop it.</summary>
		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			Collider own = Physics.Colliders().FirstOrDefault(c => c.rigidbody == this && !c.isTrigger);
			Vector3 half = own != null ? own.Half : Vector3.zero;
			Vector3 start = own != null ? own.Centre : transform.position;
			return Physics.Cast(new Ray(start, direction), half, maxDistance, ~0, c => !c.isTrigger && c.rigidbody != this, out hitInfo);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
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
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const float Touch = 1e-3f;

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		static bool Ignored(Collider a, Collider b)
		{
			return ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));
		}

		internal static Collider[] Colliders()
		{
			return Host.Find(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray();
		}

		static bool Overlap(Collider a, Collider b, float margin)
		{
			Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
			for (int i = 0; i < 3; i++)
				if (amax[i] + margin < bmin[i] || bmax[i] + margin < amin[i]) return false;
			return true;
		}

		internal static void Simulate(float dt)
		{
			Collider[] all = Colliders();
			foreach (Rigidbody body in Host.Find(typeof(Rigidbody)).Cast<Rigidbody>().ToArray())
			{
				if (body.isKinematic) { body.force = Vector3.zero; continue; }
				body.velocity += ((body.useGravity ? gravity : Vector3.zero) + body.force / body.mass) * dt;
				body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				body.force = Vector3.zero;
				body.transform.position += body.velocity * dt;
				PushOut(body, all);
			}
			SendContacts(all);
		}

		// A solid body inside a solid box goes back out the shortest way, and its velocity into the
		// box stops.
		static void PushOut(Rigidbody body, Collider[] all)
		{
			foreach (Collider own in all.Where(c => c.rigidbody == body && !c.isTrigger))
				foreach (Collider other in all)
				{
					if (other.isTrigger || other.rigidbody == body || Ignored(own, other) || !Overlap(own, other, -Touch)) continue;
					int axis = 0;
					float best = float.MaxValue, push = 0;
					for (int i = 0; i < 3; i++)
					{
						float up = other.Max[i] - own.Min[i], down = own.Max[i] - other.Min[i];
						float d = Math.Min(up, down);
						if (d < best) { best = d; axis = i; push = up < down ? up : -down; }
					}
					Vector3 move = Vector3.zero;
					move[axis] = push;
					body.transform.position += move;
					Vector3 v = body.velocity;
					if (v[axis] * push < 0) { v[axis] = 0; body.velocity = v; }
				}
		}

		static void SendContacts(Collider[] all)
		{
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.rigidbody, rb = b.rigidbody;
					if (ra == null && rb == null || ra == rb || Ignored(a, b) || !Overlap(a, b, Touch)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				bool first = !touching.Contains((a, b));
				if (a.isTrigger || b.isTrigger)
				{
					string m = first ? "OnTriggerEnter" : "OnTriggerStay";
					Send(a, m, b);
					Send(b, m, a);
				}
				else
				{
					string m = first ? "OnCollisionEnter" : "OnCollisionStay";
					Send(a, m, Hit(b));
					Send(b, m, Hit(a));
				}
			}
			touching = now;
		}

		static Collision Hit(Collider other)
		{
			return new Collision { gameObject = other.gameObject, collider = other };
		}

		static void Send(Collider to, string message, object arg)
		{
			Collider other = arg as Collider ?? ((Collision)arg).collider;
			if (!to.destroyed && !other.destroyed && to.gameObject.activeInHierarchy) Host.SendTo(to.gameObject, message, arg);
		}

		// The nearest box that a box of the given half size, moving along the ray, meets; boxes that
		// it starts inside are passed over, one that it starts touching and moves into is met at 0.
		internal static bool Cast(Ray ray, Vector3 half, float maxDistance, int layerMask, Func<Collider, bool> accept, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !accept(c)) continue;
				Vector3 min = c.Min - half, max = c.Max + half;
				float near = 0, far = float.MaxValue;
				int axis = -1;
				bool miss = false, inside = true;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (o <= min[i] + Touch || o >= max[i] - Touch) inside = false;
					if (Math.Abs(d) < 1e-8f) { miss = o < min[i] || o > max[i]; continue; }
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near || axis < 0 && t1 > -Touch / Math.Abs(d)) { near = Math.Max(t1, 0); axis = i; }
					far = Math.Min(far, t2);
					miss = near > far;
				}
				if (miss || inside || axis < 0 || near > best) continue;
				best = near;
				hit = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = c };
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray, Vector3.zero, distance, layerMask, c => true, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		// A mouse press sends OnMouseDown to what lies first under the mouse.
		internal static void SendMouseDown()
		{
			RaycastHit hit;
			if (Input.GetMouseButtonDown(0) && Camera.main != null && Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
				Host.SendTo(hit.collider.gameObject, "OnMouseDown", null);
		}
	}
}
