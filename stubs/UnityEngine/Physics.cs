// Plain stand-in for the Unity engine: colliders as world boxes, rigidbodies with gravity that rest on
// the top of a solid collider they fall onto (no other collision response), overlap messages,
// raycasts and overlap spheres.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse, VelocityChange }

	public class Collider : Component
	{
		internal bool isEnabled = true;
		internal bool isTrigger;
		internal Vector3 size = Vector3.one, center;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		internal bool Live { get { return isEnabled && !destroyed && owner.inScene && owner.activeSelf && !owner.destroyed; } }

		// The world box that holds the collider's rotated, scaled box.
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Transform t = transform;
			Vector3 half = Vector3.Scale(size, t.lossyScale) * 0.5f, mid = t.TransformPoint(center);
			Quaternion r = t.rotation;
			Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
			Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			min = mid - ext;
			max = mid + ext;
		}
	}

	/// <summary>
	/// This collides as the box of its size and center, unlike Unity's rounded capsule.
	/// </summary>
	public sealed class CapsuleCollider : Collider { }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		internal float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - away.magnitude / explosionRadius) : 1;
			AddForce(away.normalized * explosionForce * falloff, ForceMode.Force);
		}
		Vector3 Change(Vector3 v, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) return v;
			return mode == ForceMode.Impulse ? v * (1f / mass) : v * (Time.deltaTime / mass);
		}

		internal void Move(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
			Vector3 w = angularVelocity;
			if (w.sqrMagnitude > 1e-12f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
			float damp = Math.Max(0f, 1f - drag * dt);
			velocity *= damp;
			angularVelocity *= damp;
		}
	}

	public sealed class Collision
	{
		internal Collider other;
		public GameObject gameObject { get { return other.gameObject; } }
		public Transform transform { get { return other.transform; } }
		public Rigidbody rigidbody { get { return other.rigidbody; } }
	}

	public sealed class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static void Clear() { touching.Clear(); }
		const int DefaultRaycastLayers = ~(1 << 2);
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in World.objects)
				foreach (Component c in go.components)
					if (c is Collider col && col.Live) list.Add(col);
			return list;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		// The project's layer collision matrix: the player's attacks pass through the player and
		// each other (Rockburst's rocks leave the hand together), the enemies' attacks through
		// enemies and bosses.
		static readonly int attack = LayerMask.NameToLayer("PlayerAttack"), enemyAttack = LayerMask.NameToLayer("EnemyAttack");
		static bool Ignored(int a, int b)
		{
			return (a == attack && (b == 10 || b == attack)) || (b == attack && a == 10) ||
				(a == enemyAttack && (b == 11 || b == 23)) || (b == enemyAttack && (a == 11 || a == 23));
		}

		static bool Related(Transform a, Transform b)
		{
			for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
			for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}

		// A Rigidbody on the collider's object or a parent.
		static bool HasBody(Transform t)
		{
			for (; t != null; t = t.parent) if (t.rigidbody != null) return true;
			return false;
		}

		// A falling body whose own solid collider came down onto the top of another solid collider
		// under it, its middle still above that top, rests on it with its downward speed zeroed.
		static void Land(Rigidbody body, float fromY, List<Collider> all)
		{
			Collider own = body.gameObject.GetComponent<Collider>();
			if (own == null || !own.Live || own.isTrigger || body.velocity.y > 0) return;
			Vector3 min, max, gmin, gmax;
			own.Bounds(out min, out max);
			float rise = float.NegativeInfinity, middle = (min.y + max.y) * 0.5f + fromY - body.transform.position.y;
			foreach (Collider ground in all)
			{
				if (ground.isTrigger || Related(ground.transform, body.transform) || Ignored(body.gameObject.layer, ground.gameObject.layer)) continue;
				ground.Bounds(out gmin, out gmax);
				if (gmax.y >= min.y && gmax.y <= middle && min.x < gmax.x && gmin.x < max.x && min.z < gmax.z && gmin.z < max.z)
					rise = Math.Max(rise, gmax.y - min.y);
			}
			if (float.IsNegativeInfinity(rise)) return;
			body.transform.position += new Vector3(0, rise, 0);
			body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
		}

		// Moves the bodies, letting falling ones land, then sends trigger and collision messages for
		// the overlaps that began, lasted or ended in this step; as in Unity, only where one of the
		// two has a body.
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders();
			foreach (GameObject go in World.objects.ToArray())
				if (go.activeSelf) foreach (Component c in go.components)
					if (c is Rigidbody body)
					{
						float fromY = body.transform.position.y;
						body.Move(dt);
						if (body.useGravity && !body.isKinematic) Land(body, fromY, all);
					}
			// Any body counts here, kinematic ones included, while Unity sends collision messages
			// only where one of the two has a non-kinematic body.
			List<bool> bodies = all.ConvertAll(c => HasBody(c.transform));
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((bodies[i] || bodies[j]) && !Ignored(all[i].gameObject.layer, all[j].gameObject.layer) && !Related(all[i].transform, all[j].transform) && Overlap(all[i], all[j]))
						now.Add(Tuple.Create(all[i], all[j]));
			foreach (var pair in now)
			{
				bool began = !touching.Contains(pair);
				// Solid pairs get only OnCollisionEnter here, while Unity also sends
				// OnCollisionStay and OnCollisionExit.
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
					Send(pair, began ? "OnTriggerEnter" : "OnTriggerStay", false);
				else if (began)
					Send(pair, "OnCollisionEnter", true);
			}
			foreach (var pair in touching)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)) Send(pair, "OnTriggerExit", false);
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Tuple<Collider, Collider> pair, string message, bool collision)
		{
			if (pair.Item1.owner.inScene && !pair.Item1.owner.destroyed)
				pair.Item1.owner.SendMessage(message, collision ? new Collision { other = pair.Item2 } : (object)pair.Item2, SendMessageOptions.DontRequireReceiver);
			if (pair.Item2.owner.inScene && !pair.Item2.owner.destroyed)
				pair.Item2.owner.SendMessage(message, collision ? new Collision { other = pair.Item1 } : (object)pair.Item1, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				// Starting at zero means a ray whose origin lies inside a box hits it at distance
				// 0, while Unity does not report colliders that contain the ray's origin.
				float near = 0, far = distance;
				if (Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far) &&
					Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far) &&
					Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far) && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * near, distance = near };
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(dir) < 1e-9f) return origin >= min && origin <= max;
			float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((closest - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}
	}
}
