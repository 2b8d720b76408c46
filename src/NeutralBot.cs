/*
 * Makes a bystander character idle until the player comes near and then run directly away. Each
 * frame CheckStatus picks the state from the player's distance, and Update plays the matching
 * behaviour.
 */
using UnityEngine;

[System.Serializable]
public class NeutralBot : MonoBehaviour
{
	public float awareDistance = 15.0f;

	private AIStatusN status = AIStatusN.Idle;
	
	public float scaredDistance = 10.0f;
	
	public Transform player;
	public float runSpeed = 4.0f;
	
	public CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;
	
	void Awake()
	{
		controller = GetComponent(typeof(CharacterController)) as CharacterController;
	}
	
	void Update()
	{
		CheckStatus();
		
		switch (status)
		{
			case AIStatusN.Idle : Idle(); break;
			case AIStatusN.Scared : RunAway(); break;
		}		
	}
	
	void CheckStatus()
	{
		float distance = (player.position - transform.position).magnitude;
		
		// Between scaredDistance (10) and awareDistance (15) the previous state is kept, which
		// stops rapid flipping at one threshold.
		if(distance < scaredDistance)
			status = AIStatusN.Scared;
		else if(distance > awareDistance)
			status = AIStatusN.Idle;
	}
	
	void RunAway()
	{
		transform.LookAt (player.transform);
		// Turning 180 degrees from facing the player gives a heading directly away from them.
		float degrees = transform.eulerAngles.y + (-180);
		Vector3 angles = transform.eulerAngles;
		angles.y = degrees;
		transform.eulerAngles = angles;

		moveDirection = new Vector3 (0, 0, 40);
		moveDirection = transform.TransformDirection (moveDirection);
		moveDirection *= runSpeed;
		// The speed is 40 times runSpeed times deltaTime: at 60 fps with runSpeed 4 that is
		// 160/60, about 2.67 units per second.
		controller.SimpleMove(moveDirection * Time.deltaTime);
		
		GetComponent<Animation>().CrossFade("run");
	}
	
	void Idle()
	{
		GetComponent<Animation>().CrossFade("idle");
	}
}
