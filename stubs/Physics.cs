// Stand-in for the Unity engine's physics and cameras (UnityEngine): axis-aligned collider boxes,
// rigidbodies, trigger and collision messages, raycasts, and the camera's screen rays. Plain, not PhysX.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger { get; set; }
		internal override bool isEnabled { get { return on; } }
		internal virtual Vector3 extents { get { return new Vector3(0.5f, 0.5f, 0.5f); } }
		internal virtual Vector3 offset { get { return Vector3.zero; } }
		// The world box: axis-aligned around the object's position, times its scale.
		public Bounds bounds
		{
			get
			{
				// The object's rotation is ignored here, unlike Unity, whose world bounds grow to
				// enclose a rotated collider.
				Vector3 s = transform.lossyScale;
				s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
				return new Bounds(transform.position + Vector3.Scale(offset, s), Vector3.Scale(extents, s));
			}
		}
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if (r) return r;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		Vector3 boxSize = new Vector3(1, 1, 1);
		internal Vector3 center;
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }
		internal override Vector3 extents { get { return boxSize * 0.5f; } }
		internal override Vector3 offset { get { return center; } }
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// A sphere is tested as the cube around it here, so its corners hit too; Unity tests the
		/// true sphere.
		/// </summary>
		internal override Vector3 extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class Rigidbody : Component
	{
		internal Vector3 v;
		internal bool asleep;
		public Vector3 velocity { get { return v; } set { v = value; } }
		public Vector3 angularVelocity { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		// A force of one step, on a mass of 1.
		public void AddForce(Vector3 force) { v += force * 0.02f; asleep = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			// distance and falloff from the explosion itself; the upwards modifier only lifts the push
			float dist = (position - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
			Vector3 d = position - (explosionPosition - Vector3.up * upwardsModifier);
			float length = d.magnitude;
			AddForce((length > 1e-5f ? d / length : Vector3.up) * explosionForce * falloff);
		}
		public void Sleep() { asleep = true; v = Vector3.zero; }
		public void WakeUp() { asleep = false; }
		public bool IsSleeping() { return asleep; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		internal Collider other;
		public GameObject gameObject { get { return other.gameObject; } }
		public Collider collider { get { return other; } }
		public Transform transform { get { return other.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; set; }
		internal float distance;
	}

	public struct LayerMask
	{
		public int value { get; set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			return StandIn.Player.objects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		// Moves the bodies by one fixed step, then sends the trigger and collision messages.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody r in StandIn.Player.objects.Where(o => !o.destroyed && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
			{
				if (r.isKinematic || r.asleep) continue;
				if (r.useGravity) r.v += new Vector3(0, -9.81f, 0) * dt;
				// Bodies move through colliders with no push-back here, and only the messages
				// below tell of a touch; Unity's solver keeps them apart.
				r.position += r.v * dt;
			}
			var all = Colliders();
			var boxes = all.Select(c => c.bounds).ToList();
			var bodies = all.Select(c => c.body).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (a.gameObject == b.gameObject || (!ra && !rb) || (ra && ra == rb)) continue;
					if (boxes[i].Intersects(boxes[j])) now.Add((a, b));
				}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				if (a.isTrigger || b.isTrigger) { Message(a, "OnTriggerEnter", b); Message(b, "OnTriggerEnter", a); }
				// a collision needs a body that is not kinematic on one side, as in the engine (parked pooled bullets)
				else if (Moving(a) || Moving(b)) { Message(a, "OnCollisionEnter", Hit(a, b)); Message(b, "OnCollisionEnter", Hit(b, a)); }
			}
			// Only trigger pairs get stay and exit messages here; Unity also sends OnCollisionStay
			// and OnCollisionExit.
			foreach (var (a, b) in now.Where(p => touching.Contains(p)).ToList())
				if (a.isTrigger || b.isTrigger) { Message(a, "OnTriggerStay", b); Message(b, "OnTriggerStay", a); }
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if (a.isTrigger || b.isTrigger) { Message(a, "OnTriggerExit", b); Message(b, "OnTriggerExit", a); }
			touching = now;
		}

		static bool Moving(Collider c) { Rigidbody r = c.body; return r && !r.isKinematic; }

		static Collision Hit(Collider self, Collider other)
		{
			return new Collision
			{
				other = other,
				contacts = new[] { new ContactPoint { point = other.bounds.ClosestPoint(self.transform.position) } }
			};
		}

		static void Message(Collider to, string message, object arg)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			// sent to disabled behaviours too, as the engine does, so that a hit can enable one
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) StandIn.Player.Send(b, message, arg);
		}

		// The nearest collider box that the ray enters within the distance, on a layer of the mask.
		static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float tmin = float.MinValue, tmax = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (Math.Abs(dir[k]) < 1e-8f) { miss = o[k] < lo[k] || o[k] > hi[k]; continue; }
					float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				if (miss || tmax < tmin || tmin < 0 || tmin > maxDistance || tmin >= best) continue;
				best = tmin;
				hitInfo = new RaycastHit { collider = c, point = origin + d * tmin, distance = tmin };
			}
			return best < float.MaxValue;
		}

		const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, out hitInfo, maxDistance, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end)
		{
			return Cast(start, end - start, out RaycastHit hit, Vector3.Distance(start, end), DefaultRaycastLayers);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public static Camera main
		{
			get
			{
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				Camera c = o ? o.GetComponent<Camera>() : null;
				return c && c.enabled ? c : null;
			}
		}
		// The point at depth z along the camera's view through the screen point (pixels, y up).
		Vector3 Local(float sx, float sy, float z)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
			float nx = 2 * sx / Screen.width - 1, ny = 2 * sy / Screen.height - 1;
			return new Vector3(nx * tan * aspect * z, ny * tan * z, z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray starts at the camera's own position here; Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * Local(position.x, position.y, 1));
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * Local(position.x, position.y, position.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}
	}
}
