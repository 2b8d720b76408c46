// Stand-in for Unity 4's Rigidbody (engine not available here): a body that the physics step moves
// by its velocity and pulls down by gravity unless kinematic.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
		public bool isKinematic;

		// A force on a body of mass 1 for one physics step.
		public void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity = velocity + force * Time.fixedDeltaTime;
		}

		internal void Step(float dt)
		{
			if (isKinematic || GetComponent<CharacterController>() != null) return;
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
		}
	}
}
