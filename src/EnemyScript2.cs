/*
 * Moves a CharacterController tank-style in physics steps, with Vertical driving forward or back
 * and Horizontal turning. Gravity adds downward speed every step.
 */
using UnityEngine;


[System.Serializable]
public class EnemyScript2 : MonoBehaviour{
	public float speed = 6.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;

	public virtual void FixedUpdate()
	{
		CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
		if (controller.isGrounded) {
			moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;

		}
		// Turns at up to 200 degrees per second at full Horizontal input, even while airborne.
		float curRotationSpeed = Input.GetAxis ("Horizontal") * 200 * Time.deltaTime;
		controller.transform.Rotate(0, curRotationSpeed, 0);
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}

    public virtual void Main()
    {
    }
}
