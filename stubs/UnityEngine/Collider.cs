// Stand-in for Unity 4's Collider and BoxCollider (engine not available here): every collider is
// an axis-aligned box at its transform's world position, its size scaled by lossyScale.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		internal virtual Vector3 LocalSize { get { return new Vector3(1, 1, 1); } }

		internal void GetBox(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, z = LocalSize, mid = transform.position;
			Vector3 half = new Vector3(System.Math.Abs(z.x * s.x) / 2, System.Math.Abs(z.y * s.y) / 2, System.Math.Abs(z.z * s.z) / 2);
			min = mid - half;
			max = mid + half;
		}

		internal bool Active { get { return (bool)this && (bool)gameObject; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 LocalSize { get { return size; } }
	}
}
