// Stand-in for the Unity engine's plain physics and camera (Collider, BoxCollider, SphereCollider,
// Rigidbody, CharacterController, Physics.Raycast, Camera): shapes as boxes, rays against them,
// bodies moved on the fixed step, enter events when colliders start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity physics with simple shapes. Every collider is a box for bounds and overlap,
	/// and spheres are true spheres only for rays. Step moves each dynamic body by its velocity on
	/// the fixed step and bisects back out of any new overlap. Contacts then sends enter messages
	/// for pairs that have just begun to touch.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) * 0.5f; } }
		public Vector3 size { get { return max - min; } }
		public bool Intersects(Bounds b, float skin = 0f)
		{
			return min.x < b.max.x + skin && b.min.x < max.x + skin && min.y < b.max.y + skin && b.min.y < max.y + skin && min.z < b.max.z + skin && b.min.z < max.z + skin;
		}
	}

	public class Collider : Component
	{
		bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>The shape as a box in local space.</summary>
		internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.one * 0.5f; }

		public Bounds bounds
		{
			get
			{
				if (this is SphereCollider s) { Vector3 ls = transform.lossyScale; Vector3 r = Vector3.one * s.radius * Mathf.Max(Mathf.Abs(ls.x), Mathf.Max(Mathf.Abs(ls.y), Mathf.Abs(ls.z))); return new Bounds { min = transform.TransformPoint(s.center) - r, max = transform.TransformPoint(s.center) + r }; }
				LocalBox(out Vector3 c, out Vector3 h);
				Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
					min = Vector3.Min(min, p); max = Vector3.Max(max, p);
				}
				return new Bounds { min = min, max = max };
			}
		}

		internal bool Live { get { return enabledValue && !destroyed && gameObject.activeInHierarchy; } }

		internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			LocalBox(out Vector3 c, out Vector3 h);
			Vector3 o = transform.InverseTransformPoint(ray.origin) - c;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - c - o;
			float tmin = 0f, tmax = float.MaxValue;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < -h[i] || o[i] > h[i]) { distance = 0; normal = Vector3.zero; return false; } continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) { distance = 0; normal = Vector3.zero; return false; }
			}
			distance = tmin;
			if (axis < 0) { normal = Vector3.zero; return false; }
			Vector3 n = Vector3.zero;
			n[axis] = -Mathf.Sign(d[axis]);
			normal = transform.TransformDirection(n);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = Vector3.one * radius; }
		internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float a = Vector3.Dot(d, d), b = 2f * Vector3.Dot(o, d), k = Vector3.Dot(o, o) - radius * radius;
			float disc = b * b - 4f * a * k;
			distance = 0; normal = Vector3.zero;
			if (disc < 0f || a == 0f) return false;
			float t = (-b - Mathf.Sqrt(disc)) / (2f * a);
			if (k <= 0f || t < 0f) return false;
			distance = t;
			normal = transform.TransformDirection(o + d * t).normalized;
			return true;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		bool kinematic;
		/// <summary>A kinematic body has no velocity of its own: made kinematic, it keeps none.</summary>
		public bool isKinematic { get { return kinematic; } set { kinematic = value; if (value) velocity = angularVelocity = Vector3.zero; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		/// <summary>
		/// The position is ignored, so no torque results, whereas Unity also spins the body about
		/// its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
		/// <summary>
		/// The mode is ignored and the torque is divided by mass alone. Unity applies the given
		/// mode and uses the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>
	/// The shape is an upright box of radius and half height, whereas Unity's CharacterController
	/// is a capsule.
	/// </summary>
	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }

		internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius); }

		/// <summary>
		/// A blocked sideways move is retried on x alone and then z alone, and a blocked upward
		/// move is undone whole. There is no sliding along slopes and no step offset, unlike
		/// Unity's controller.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			CollisionFlags flags = CollisionFlags.None;
			List<Collider> hits = new List<Collider>();
			foreach (Vector3 side in new[] { new Vector3(motion.x, 0f, motion.z), new Vector3(motion.x, 0f, 0f), new Vector3(0f, 0f, motion.z) })
			{
				transform.position = start + side;
				Collider block = Physics.Solid(this);
				if (block == null) break;
				transform.position = start;
				flags |= CollisionFlags.Sides;
				if (!hits.Contains(block)) hits.Add(block);
			}
			Bounds from = bounds;
			transform.position += new Vector3(0f, motion.y, 0f);
			Bounds to = bounds, swept = new Bounds { min = Vector3.Min(from.min, to.min), max = Vector3.Max(from.max, to.max) };
			Collider stop = Physics.All().Where(c => c != this && !c.isTrigger && c.transform.root != transform.root && c.bounds.Intersects(swept) && (motion.y <= 0f ? c.bounds.max.y <= from.center.y : c.bounds.min.y >= from.center.y))
				.OrderBy(c => motion.y <= 0f ? -c.bounds.max.y : c.bounds.min.y).FirstOrDefault();
			if (stop != null)
			{
				if (motion.y <= 0f)
				{
					flags |= CollisionFlags.Below;
					transform.position += new Vector3(0f, stop.bounds.max.y - to.min.y, 0f);
				}
				else { transform.position -= new Vector3(0f, motion.y, 0f); flags |= CollisionFlags.Above; }
				if (!hits.Contains(stop)) hits.Add(stop);
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			// Each hit reports the other collider's bounds centre as its point and straight up as
			// its normal, whereas Unity reports the actual contact point and surface normal.
			foreach (Collider c in hits)
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = c, point = c.bounds.center, normal = Vector3.up, moveDirection = motion.normalized, moveLength = motion.magnitude }, SendMessageOptions.DontRequireReceiver);
			return flags;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		const float Skin = 0.01f;

		internal static IEnumerable<Collider> All()
		{
			foreach (GameObject g in Runtime.objects.ToList())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled) yield return col;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			bool found = false;
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, out float d, out Vector3 n) && d <= maxDistance && d < hitInfo.distance)
				{
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n };
					found = true;
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, LayerMask layerMask) { return Raycast(ray, out hitInfo, maxDistance, layerMask.value); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		static bool Own(Collider a, Collider b) { return a.transform.root == b.transform.root && (a.attachedRigidbody == b.attachedRigidbody || a is CharacterController || b is CharacterController); }

		/// <summary>The first solid collider that the given one overlaps, not of its own body.</summary>
		internal static Collider Solid(Collider mover, ICollection<Collider> ignore = null) { return Solids(mover).FirstOrDefault(c => ignore == null || !ignore.Contains(c)); }
		static IEnumerable<Collider> Solids(Collider mover)
		{
			Bounds b = mover.bounds;
			return All().Where(c => c != mover && !c.isTrigger && !Own(mover, c) && c.bounds.Intersects(b));
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Runtime.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
			{
				if (body.isKinematic || body.destroyed) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				if (body.angularVelocity != Vector3.zero)
				{
					body.transform.rotation = Quaternion.Euler(body.angularVelocity * Mathf.Rad2Deg * dt) * body.transform.rotation;
					body.angularVelocity *= Mathf.Clamp01(1f - body.angularDrag * dt);
				}
				Collider[] own = body.GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger).ToArray();
				foreach (Collider c in own)
					foreach (Collider s in Solids(c).Where(s => !Dynamic(s.attachedRigidbody)).ToList())
						Depenetrate(body, c.bounds, s.bounds);
				Vector3 start = body.transform.position, motion = body.velocity * dt;
				HashSet<Collider> already = new HashSet<Collider>(own.SelectMany(Solids));
				Func<Collider, Collider> solid = c => Solid(c, already);
				body.transform.position = start + motion;
				if (own.Any(c => solid(c) != null))
				{
					float lo = 0f, hi = 1f;
					for (int i = 0; i < 8; i++)
					{
						float mid = (lo + hi) / 2f;
						body.transform.position = start + motion * mid;
						if (own.Any(c => solid(c) != null)) hi = mid; else lo = mid;
					}
					body.transform.position = start + motion * lo;
					Collider other = own.Select(c => { body.transform.position = start + motion * hi; Collider s = solid(c); body.transform.position = start + motion * lo; return s; }).FirstOrDefault(s => s != null);
					Rigidbody ob = other == null ? null : other.attachedRigidbody;
					// There is no bounce or friction here: the moving body stops dead and hands
					// part of its velocity to a dynamic body it struck.
					if (ob != null && !ob.isKinematic) ob.velocity += body.velocity * (body.mass / (body.mass + ob.mass));
					body.velocity = Vector3.zero;
				}
			}
			Contacts();
		}

		/// <summary>A body that starts inside a static collider leaves it the shortest way (up out of a floor), as the engine's depenetration does.</summary>
		static void Depenetrate(Rigidbody body, Bounds a, Bounds b)
		{
			int axis = 0;
			float move = float.MaxValue;
			for (int i = 0; i < 3; i++)
				foreach (float d in new[] { b.max[i] - a.min[i], b.min[i] - a.max[i] })
					if (Mathf.Abs(d) < Mathf.Abs(move)) { axis = i; move = d; }
			Vector3 p = body.transform.position, v = body.velocity;
			p[axis] += move;
			if (v[axis] * move < 0f) v[axis] = 0f;
			body.transform.position = p;
			body.velocity = v;
		}

		/// <summary>
		/// Only OnTriggerEnter and OnCollisionEnter are ever sent. Unity also sends the Stay and
		/// Exit messages, which never arrive in this stub.
		/// </summary>
		static void Contacts()
		{
			List<Collider> all = All().ToList();
			List<Collider> movers = all.Where(c => c is CharacterController || c.attachedRigidbody != null).ToList();
			Dictionary<Collider, int> order = all.Select((c, i) => (c, i)).ToDictionary(p => p.c, p => p.i);
			Dictionary<Collider, Bounds> boxes = all.ToDictionary(c => c, c => c.bounds);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			HashSet<Collider> moving = new HashSet<Collider>(movers);
			Dictionary<Collider, (Transform, Rigidbody)> of = all.ToDictionary(c => c, c => (c.transform.root, c.attachedRigidbody));
			foreach (Collider m in movers)
				foreach (Collider o in all)
				{
					if ((object)o == m || ((object)of[m].Item1 == of[o].Item1 && ((object)of[m].Item2 == of[o].Item2 || m is CharacterController || o is CharacterController)) || (moving.Contains(o) && order[o] < order[m])) continue;
					if (!boxes[m].Intersects(boxes[o], Skin)) continue;
					bool trigger = m.isTrigger || o.isTrigger;
					if (!trigger && (m is CharacterController || o is CharacterController || !Dynamic(of[m].Item2) && !Dynamic(of[o].Item2))) continue;
					now.Add((m, o));
					if (touching.Contains((m, o)) || touching.Contains((o, m))) continue;
					if (trigger)
					{
						Send(m, "OnTriggerEnter", o);
						Send(o, "OnTriggerEnter", m);
					}
					else
					{
						Send(m, "OnCollisionEnter", new Collision { collider = o });
						Send(o, "OnCollisionEnter", new Collision { collider = m });
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static bool Dynamic(Rigidbody body) { return body != null && !body.isKinematic; }

		static void Send(Collider c, string message, object arg)
		{
			if (!c.Live) return;
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = c.attachedRigidbody;
			if (body != null && body.gameObject != c.gameObject && body.gameObject.activeInHierarchy) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Reset() { touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	[Flags]
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, depth, orthographicSize = 5f;
		public bool orthographic;
		public DepthTextureMode depthTextureMode;

		public static Camera main
		{
			get
			{
				return Runtime.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = p.x / Screen.width * 2f - 1f, y = p.y / Screen.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(x * orthographicSize * Aspect, y * orthographicSize, 0f), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(x * TanHalf * Aspect, y * TanHalf, 1f));
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic) return new Vector3((l.x / (orthographicSize * Aspect) + 1f) / 2f, (l.y / orthographicSize + 1f) / 2f, l.z);
			float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3((l.x / (z * TanHalf * Aspect) + 1f) / 2f, (l.y / (z * TanHalf) + 1f) / 2f, l.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

	}
}
