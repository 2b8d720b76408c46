/*
 * Moves a CharacterController from input on the fixed step: the vertical axis moves it along its
 * facing, mouse X turns it, and gravity builds while airborne; nothing moves or turns once
 * Health.alive is false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Controls : MonoBehaviour
{
	public float speed = 6f;

	public float gravity = 20f;

	private Vector3 moveDirection = Vector3.zero;

	public virtual void FixedUpdate()
	{
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		if (controller.isGrounded && Health.alive)
		{
			// Input sets horizontal motion only while grounded, so in the air the last velocity is
			// kept and only y changes.
			moveDirection = new Vector3(0, 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}
		
		if (Health.alive)
		{
			float rotation = Input.GetAxis("Mouse X") * 200 * Time.deltaTime;
			controller.transform.Rotate(0, rotation, 0);
		}
		
		moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
		
		if (Health.alive)
		{
			controller.Move(moveDirection * Time.deltaTime);
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		print("player hits gameObject:" + hit.gameObject.name);
	}

	public virtual void Main()
	{
	}
}
