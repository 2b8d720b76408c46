/*
 * Moves a CharacterController from the Horizontal and Vertical input axes in local space each
 * frame. Direction is read only on the ground, while gravity keeps adding downward speed.
 */
using UnityEngine;


[System.Serializable]
public class EnemyScript : MonoBehaviour{
	public float speed = 1.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		CharacterController controller = GetComponent(typeof(CharacterController)) as CharacterController;
		if (controller.isGrounded) {
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;

		}
		// Gravity builds up vertical speed across frames and is reset only when a grounded frame
		// rebuilds moveDirection.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}

    public virtual void Main()
    {
    }
}
