// Stand-in for Unity 4's Physics, RaycastHit and Collision (engine not available here): ray and
// line casts against the collider boxes, ignored pairs, and the physics step that sends the contact
// messages of boxes that start (or stop) to overlap and then moves rigid bodies.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		internal Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		internal const float Epsilon = 0.001f;
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		internal static bool Ignored(Collider a, Collider b) { return ignored.Contains((a, b)); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float len = direction.magnitude;
			if (len == 0) return false;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x / len, direction.y / len, direction.z / len };
			bool found = false;
			foreach (Collider c in Host.All<Collider>())
			{
				if (!c.Active) continue;
				Vector3 min, max;
				// Each collider counts as its axis-aligned box, while Unity casts against the
				// collider's real shape.
				c.GetBox(out min, out max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool inside = true;
				for (int k = 0; k < 3; k++) if (o[k] < lo[k] || o[k] > hi[k]) inside = false;
				if (inside) continue;
				float tmin = 0, tmax = distance;
				int face = -1;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (d[k] == 0) { if (o[k] < lo[k] || o[k] > hi[k]) miss = true; continue; }
					float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tmin) { tmin = t1; face = k; }
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) miss = true;
				}
				if (miss || face < 0 || (found && tmin >= hitInfo.distance)) continue;
				hitInfo.distance = tmin;
				hitInfo.point = origin + new Vector3(d[0], d[1], d[2]) * tmin;
				hitInfo.collider = c;
				found = true;
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h); }
		/// <summary>
		/// The layer mask is ignored, so every active box can block the line; Unity casts only
		/// against layers in the mask.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { return Linecast(start, end, out hitInfo); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude);
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x - Epsilon && amax.x > bmin.x + Epsilon && amin.y < bmax.y - Epsilon && amax.y > bmin.y + Epsilon
				&& amin.z < bmax.z - Epsilon && amax.z > bmin.z + Epsilon;
		}

		// As Unity, the contacts of the boxes as they stand at the start of the step, then the move.
		internal static void Step()
		{
			var all = new List<Collider>();
			var mins = new List<Vector3>();
			var maxs = new List<Vector3>();
			foreach (Collider c in Host.All<Collider>())
			{
				CharacterController cc = c as CharacterController;
				if (!c.Active || (cc != null && !cc.detectCollisions)) continue;
				Vector3 min, max;
				c.GetBox(out min, out max);
				all.Add(c); mins.Add(min); maxs.Add(max);
			}
			var now = new HashSet<(Collider, Collider)>();
			var enters = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any two overlapping boxes make a contact here, with or without a rigidbody;
					// Unity sends collision and trigger messages only when the pair has one.
					if (a.gameObject == b.gameObject || Ignored(a, b) || !Overlap(mins[i], maxs[i], mins[j], maxs[j])) continue;
					now.Add((a, b)); now.Add((b, a));
					if (!touching.Contains((a, b))) enters.Add((a, b));
				}
			var exits = new List<(Collider, Collider)>();
			foreach (var p in touching)
				if (!now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger) && p.Item1.Active && p.Item2.Active) exits.Add(p);
			touching = now;
			foreach (var p in enters)
			{
				Collider a = p.Item1, b = p.Item2;
				if (a.isTrigger || b.isTrigger)
				{
					if ((bool)a.gameObject) a.gameObject.SendMessageInternal("OnTriggerEnter", b);
					if ((bool)b.gameObject) b.gameObject.SendMessageInternal("OnTriggerEnter", a);
				}
				else
				{
					if ((bool)a.gameObject) a.gameObject.SendMessageInternal("OnCollisionEnter", new Collision(b));
					if ((bool)b.gameObject) b.gameObject.SendMessageInternal("OnCollisionEnter", new Collision(a));
				}
			}
			// Only trigger exits are sent; OnCollisionExit and the Stay messages that Unity sends
			// never come from this stub.
			foreach (var p in exits)
				if ((bool)p.Item1.gameObject) p.Item1.gameObject.SendMessageInternal("OnTriggerExit", p.Item2);
			foreach (Rigidbody r in new List<Rigidbody>(Host.All<Rigidbody>()))
				if ((bool)r && (bool)r.gameObject) r.Step(Time.fixedDeltaTime);
		}
	}

	public static partial class Host
	{
		static partial void PhysicsStep() { Physics.Step(); }

		static partial void ResetPhysics()
		{
			Physics.ignored.Clear();
			Physics.touching = new HashSet<(Collider, Collider)>();
		}
	}
}
