// Stand-in for Unity's physics (UnityEngine.dll), boxes only: rigidbodies fall and move, a box of
// a rigidbody is pushed out of solid boxes with contact normals, and trigger overlaps are reported.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					var r = t.gameObject.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}
		/// <summary>
		/// Colliders other than BoxCollider report no bounds here, so they never touch or trigger,
		/// unlike Unity, which also collides spheres, capsules and meshes.
		/// </summary>
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
			Quaternion q = transform.rotation;
			Vector3 ext = Vector3.zero;
			// The box is widened to the axis-aligned box around its rotated shape, and overlaps
			// use that, so a rotated box collides as its enclosing box, unlike Unity, which uses
			// the oriented box.
			for (int axis = 0; axis < 3; axis++)
			{
				var v = Vector3.zero; v[axis] = half[axis];
				Vector3 r = q * v;
				ext = new Vector3(ext.x + Math.Abs(r.x), ext.y + Math.Abs(r.y), ext.z + Math.Abs(r.z));
			}
			min = c - ext; max = c + ext;
			return true;
		}
	}

	public struct ContactPoint
	{
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		internal bool sleeping;
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static Dictionary<long, Collision> touching = new Dictionary<long, Collision>();
		static HashSet<long> triggering = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		// The project's layer collision matrix (set in the editor; here by the host).
		static readonly bool[,] ignored = new bool[32, 32];
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignored[layer1, layer2] = ignored[layer2, layer1] = ignore; }

		static bool Live(Collider c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }
		static long Key(Collider a, Collider b) { return (long)a.GetHashCode() << 32 | (uint)b.GetHashCode(); }

		internal static void Step(float dt)
		{
			var all = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(Live).ToList();
			var bodies = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().ToList();
			foreach (Rigidbody rb in bodies)
			{
				if (rb.sleeping) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;
			}
			var nowTouching = new Dictionary<long, Collision>();
			var nowTriggering = new HashSet<long>();
			foreach (Rigidbody rb in bodies)
			{
				foreach (Collider mine in all.Where(c => c.attachedRigidbody == rb).ToList())
				{
					foreach (Collider other in all)
					{
						if (other.attachedRigidbody == rb || !Live(mine) || !Live(other) || ignored[mine.gameObject.layer, other.gameObject.layer]) continue;
						Vector3 amin, amax, bmin, bmax;
						if (!mine.Bounds(out amin, out amax) || !other.Bounds(out bmin, out bmax)) continue;
						if (amax.x <= bmin.x || bmax.x <= amin.x || amax.y <= bmin.y || bmax.y <= amin.y || amax.z <= bmin.z || bmax.z <= amin.z)
							continue;
						long key = Key(mine, other);
						if (mine.isTrigger || other.isTrigger)
						{
							if (!nowTriggering.Contains(Key(other, mine))) { nowTriggering.Add(key); pairs[key] = new KeyValuePair<Collider, Collider>(mine, other); }
							continue;
						}
						// push out along the axis of least overlap
						int axis = 0; float best = float.MaxValue, sign = 1;
						for (int i = 0; i < 3; i++)
						{
							float up = bmax[i] - amin[i], down = amax[i] - bmin[i];
							if (up < best) { best = up; axis = i; sign = 1; }
							if (down < best) { best = down; axis = i; sign = -1; }
						}
						var normal = Vector3.zero; normal[axis] = sign;
						rb.transform.position += normal * best;
						// Only the velocity into the contact is zeroed, so sliding along it keeps
						// full speed and nothing bounces, unlike Unity, whose default material
						// adds friction.
						if (Vector3.Dot(rb.velocity, normal) < 0) { Vector3 v = rb.velocity; v[axis] = 0; rb.velocity = v; }
						nowTouching[key] = new Collision
						{
							collider = other,
							contacts = new[] { new ContactPoint { normal = normal, thisCollider = mine, otherCollider = other } }
						};
						pairs[key] = new KeyValuePair<Collider, Collider>(mine, other);
					}
				}
			}
			foreach (var t in nowTouching)
			{
				Collider mine = pairs[t.Key].Key, other = pairs[t.Key].Value;
				string msg = touching.ContainsKey(t.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				Send(mine, msg, t.Value);
				Send(other, msg, Mirror(t.Value, mine));
			}
			foreach (var t in touching.Where(t => !nowTouching.ContainsKey(t.Key)).ToList())
			{
				Collider mine = pairs[t.Key].Key, other = pairs[t.Key].Value;
				Send(mine, "OnCollisionExit", t.Value);
				Send(other, "OnCollisionExit", Mirror(t.Value, mine));
			}
			foreach (long key in nowTriggering)
			{
				Collider a = pairs[key].Key, b = pairs[key].Value;
				string msg = triggering.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
				Send(a, msg, b);
				Send(b, msg, a);
			}
			foreach (long key in triggering.Where(k => !nowTriggering.Contains(k)).ToList())
			{
				Collider a = pairs[key].Key, b = pairs[key].Value;
				Send(a, "OnTriggerExit", b);
				Send(b, "OnTriggerExit", a);
			}
			touching = nowTouching;
			triggering = nowTriggering;
		}

		static Collision Mirror(Collision c, Collider mine)
		{
			return new Collision
			{
				collider = mine,
				contacts = c.contacts.Select(p => new ContactPoint { normal = -p.normal, thisCollider = p.otherCollider, otherCollider = p.thisCollider }).ToArray()
			};
		}

		// Messages go to the collider's object and, when it differs, to its rigidbody's object.
		static void Send(Collider to, string message, object arg)
		{
			if (to.destroyed) return;
			var targets = new List<GameObject> { to.gameObject };
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject && !to.isTrigger) targets.Add(rb.gameObject);
			foreach (GameObject go in targets)
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
					if (b.enabled && b.gameObject.activeInHierarchy) Engine.Call(b, message, new[] { arg }, true);
		}
	}
}
