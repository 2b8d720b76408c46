// Stand-in for Unity 4's Rigidbody (engine not available here): a body that the physics step moves
// by its velocity and pulls down by gravity unless kinematic.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			if (mode == ForceMode.Force) velocity = velocity + force * (dt / mass);
			else if (mode == ForceMode.Acceleration) velocity = velocity + force * dt;
			else if (mode == ForceMode.Impulse) velocity = velocity + force * (1f / mass);
			else velocity = velocity + force;
		}

		internal void Step(float dt)
		{
			if (isKinematic || GetComponent<CharacterController>() != null) return;
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			if (drag > 0) velocity = velocity * System.Math.Max(0f, 1f - drag * dt);
			transform.position = transform.position + velocity * dt;
		}
	}
}
