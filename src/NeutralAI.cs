/*
 * Makes a character flee from the player when close and idle when far, rechecking the distance
 * every frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NeutralAI : MonoBehaviour
{
	public float awareDistance = 15f;

	private AIStatusNe status = AIStatusNe.Idle;

	public float scaredDistance = 10f;

	public Transform player;

	public float runSpeed = 4f;

	public CharacterController controller;

	private Vector3 moveDirection = Vector3.zero;

	public virtual void Awake()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		CheckStatus();
		
		if (status == AIStatusNe.Idle)
		{
			Idle();
		}
		else
		{
			if (status == AIStatusNe.Scared)
			{
				RunAway();
			}
		}
	}

	/// <summary>
	/// The two thresholds form a band: under 10 units it becomes scared, over 15 it becomes idle,
	/// and between them it keeps its status, so at 12 units a fleeing character keeps fleeing.
	/// </summary>
	public virtual void CheckStatus()
	{
		float distanceFromPlayer = (player.position - transform.position).magnitude;
		
		if (distanceFromPlayer < scaredDistance)
		{
			status = AIStatusNe.Scared;
		}
		else
		{
			if (distanceFromPlayer > awareDistance)
			{
				status = AIStatusNe.Idle;
			}
		}
	}

	public virtual void RunAway()
	{
		transform.LookAt(player.transform);
		// Turning 180 degrees after LookAt points it away from the player; the forward vector (0,
		// 0, 40) times runSpeed 4 gives 160, then is scaled by frame time before SimpleMove.
		float angle = transform.eulerAngles.y + -180;
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = angle;
		transform.eulerAngles = eulerAngles;
		moveDirection = new Vector3(0, 0, 40);
		moveDirection = transform.TransformDirection(moveDirection);
		moveDirection *= runSpeed;
		controller.SimpleMove(moveDirection * Time.deltaTime);
		animation.CrossFade("walk");
	}

	public virtual void Idle()
	{
		animation.CrossFade("idle");
	}

	public virtual void Main()
	{
	}
}
