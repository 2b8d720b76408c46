// Stand-in for Unity 4's Rigidbody (engine not available here): a body that the physics step moves
// by its velocity and pulls down by gravity unless kinematic.
namespace UnityEngine
{
	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
		public bool isKinematic;

		// An impulse on a body of mass 1: its velocity changes by the whole of it at once.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity = velocity + force;
		}

		internal void Step(float dt)
		{
			if (isKinematic || GetComponent<CharacterController>() != null) return;
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
		}
	}
}
