// Stand-in for Unity 4's CharacterController (engine not available here): a box 2*radius wide and
// deep and height tall around its position, moved axis by axis and stopped against solid boxes.
namespace UnityEngine
{
	/// <summary>
	/// Unity's enum also has CollidedSides and CollidedAbove, which this one lacks.
	/// </summary>
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedBelow = 4 }

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public bool detectCollisions = true;
		CollisionFlags flags;
		float fallSpeed;

		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }

		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, height, radius * 2); } }

		/// <summary>
		/// Unity's capsule climbs steps up to stepOffset and slides along slopes up to slopeLimit.
		/// This box has neither, so any solid box in the way stops the motion on that axis.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			flags = CollisionFlags.None;
			var hits = new System.Collections.Generic.List<ControllerColliderHit>();
			var others = new System.Collections.Generic.List<(Collider, Vector3, Vector3)>();
			foreach (Collider c in Host.All<Collider>())
			{
				if (c == this || c.isTrigger || !c.Active || c.gameObject == gameObject || Physics.Ignored(this, c)) continue;
				CharacterController cc = c as CharacterController;
				if (cc != null && !cc.detectCollisions) continue;
				Vector3 cmin, cmax;
				c.GetBox(out cmin, out cmax);
				others.Add((c, cmin, cmax));
			}
			for (int axis = 0; axis < 3; axis++)
			{
				float d = Get(motion, axis);
				if (d == 0) continue;
				Vector3 min, max;
				GetBox(out min, out max);
				Collider stop = null;
				foreach (var (c, omin, omax) in others)
				{
					bool across = true;
					for (int k = 0; k < 3; k++)
						if (k != axis && !(Get(min, k) < Get(omax, k) - Physics.Epsilon && Get(max, k) > Get(omin, k) + Physics.Epsilon)) across = false;
					if (!across) continue;
					if (d > 0 && Get(max, axis) <= Get(omin, axis) + Physics.Epsilon && Get(omin, axis) - Get(max, axis) <= d)
					{
						d = System.Math.Max(0, Get(omin, axis) - Get(max, axis));
						stop = c;
					}
					else if (d < 0 && Get(min, axis) >= Get(omax, axis) - Physics.Epsilon && Get(omax, axis) - Get(min, axis) >= d)
					{
						d = System.Math.Min(0, Get(omax, axis) - Get(min, axis));
						stop = c;
					}
				}
				Vector3 step = Vector3.zero;
				Set(ref step, axis, d);
				if (d != 0) transform.position = transform.position + step;
				if (stop != null)
				{
					flags |= axis == 1 ? (Get(motion, axis) < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
					hits.Add(new ControllerColliderHit(this, stop));
				}
			}
			foreach (ControllerColliderHit h in hits)
				if ((bool)gameObject) gameObject.SendMessageInternal("OnControllerColliderHit", h);
			return flags;
		}

		public bool SimpleMove(Vector3 speed)
		{
			float dt = Time.deltaTime;
			fallSpeed += Physics.gravity.y * dt;
			Move(new Vector3(speed.x * dt, fallSpeed * dt, speed.z * dt));
			if (isGrounded) fallSpeed = 0;
			return isGrounded;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }
	}

	public class ControllerColliderHit
	{
		internal ControllerColliderHit(CharacterController controller, Collider collider) { this.controller = controller; this.collider = collider; }
		public CharacterController controller { get; private set; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
