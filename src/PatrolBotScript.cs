using System;
using System.Collections;
using UnityEngine;
//These script are intended for use as an example, showing how to set up the AI end react to the enviromnement items. Don't draw to much from the way as they are implemented and optimize before usage.
[System.Serializable]
public class PatrolBotScript : MonoBehaviour
{
	private object attack2Length;
	public Transform player;			// The transform that we want to chase (but later on, it will be the player that is assigned)
	public Transform hand;		// Ref to the hand BOne on the bot
	public float speed = 3;				// How fast to move
	public GameObject fireBall;		// the bullet that will be fire from the bots hand when shooting
	public float rotationSpeed = 5;		// How fast this object rotates
	public float shootRange = 15;		// how close will you get to the player before shooting
	public float shootAngle = 4;		// How close to the forward vector of the object do you need to be to target before firing (smaller number means bullet is more accurate)
	public float dontComeCloserRange = 5;// When player gets closer then this, stop moving
	public float delayShootTime = 0.35f;	// Delay between shots (in seconds)
	public float pickNextWaypointDistance = 10;	// How close to the waypoint before moving on
	public Transform target;
	public AnimationEvent attackEvent;
	public float tempAttackTime;
	private int nextFire;

	public void Awake() 
	{
		attackEvent = new AnimationEvent();
 
		// Registers a second copy of the "run" clip as "run2" so that it can be given its own
		// layer in Start.
		animation.AddClip(animation["run"].clip, "run2");
		// The attack event's time is set to this clip length, so the event sits at the end of the
		// attack clip.
		tempAttackTime = animation["attack"].clip.length;
		print("tempAttackTime:: " + tempAttackTime);
	}

	//
	//	setting up the start seqeunce of the moving script. Waking up and set the 
	//
	public void Start () 
	{
		StartCoroutine(Patrol ());
		// In Unity the higher layer wins. While "run" or "run2" (layer 2) plays, it overrides
		// "idle" and "attack" (layer 1).
		animation["idle"].layer = 1;
		animation["run"].layer = 2;
		animation["attack"].layer = 1;
		animation["run2"].layer = 2;

		attackEvent.functionName = "InstantiateBullet";
	}

	//
	//	TheActual patrol-script, lots of co-routine running both for searching of the player, and for 
	//
	public IEnumerator Patrol ()
	{
		// Patrol always begins from the waypoint nearest the bot's current position.
		var curWayPoint = AutoWayPoint.FindClosest(transform.position);
		while (true)
		{
		    var waypointPosition = curWayPoint.transform.position;
			// If close enough to current waypoint
			// move to next one
			if (Vector3.Distance(waypointPosition,transform.position) < pickNextWaypointDistance)
			{
				// waypointPosition was read before this switch, so this frame still moves toward
				// the old waypoint. The new one is used from the next frame.
				curWayPoint = PickNextWayPoint(curWayPoint);
			}

			// Check if we can see the player
			if (CanSeeTarget ())
				yield return StartCoroutine("AttackPlayer");

			// Move towards our target
			MoveTowards(waypointPosition);

			yield return null;
		}
	}
	
	//
	//	the parallell task to start a shot, pausing, and so on. Needs a couple of fix-ups but is stilldoing most of its work
	//
	public void InstantiateBullet()
	{
		// Our bullet gameobject, controls speed and lifetime while active
		if(Time.time > nextFire){
      // nextFire is an int, so the sum is truncated and the pause after a shot falls between 0.5
      // and 1.5 s. At 10.4 s it gives 11; at 10.6 s it gives 12.
      nextFire = (int)(Time.time + 1.5f);
			attackEvent.time = tempAttackTime;
			animation["attack"].weight = 0.5f;

	        
			GameObject clone = (GameObject)Instantiate (fireBall,hand.position, hand.rotation);
			// Stops the new bullet from colliding with the bot's own collider as it spawns inside
			// it.
			Physics.IgnoreCollision(clone.collider, collider);
			// The bullet flies at 20 units/s along the bot's forward direction, whatever the
			// rotation of the hand.
			clone.rigidbody.velocity = transform.TransformDirection (Vector3.forward * 20);
			
		}
	}
	
	
	public bool CanSeeTarget ()
	{
		// Too far away to see
		if (Vector3.Distance(transform.position, target.position) > 15)
		{
			print("far away from player....");
			return false;
		
			
		}
		RaycastHit hit;
		
		// We need to do a raycast to see if there is 
		// anything between us and the target
		
		// Report if we see the player
		// if there is an object  between us and the target we cannot see it
		if (Physics.Linecast (transform.position, target.position, out hit)) 
			return hit.transform == target;
		else if (!Physics.Linecast(transform.position, target.position))
			return true;
		return false;
	}

	
	public IEnumerator AttackPlayer ()
	{
		// Remember if player was last seen to make a guess where he is going
		Vector3 lastVisiblePlayerPosition = target.position;
		
		while (true)
		{	
			if (target == null) 
				break;
				
			float distance = Vector3.Distance(transform.position, target.position);
			// The chase is dropped beyond three times shootRange, which is 45 with the default of
			// 15.
			if (distance > (shootRange*3)) break;

			lastVisiblePlayerPosition = target.position;

			// Outside dontComeCloserRange the bot closes in. Inside it, the bot stands still and
			// only turns.
			if (distance > dontComeCloserRange)
				// MoveTowards, Rotate towards player position
				MoveTowards (lastVisiblePlayerPosition);
				
				
			if (distance <= dontComeCloserRange)
			{
				//rotate and attack if you can see the player
				RotateTowards (lastVisiblePlayerPosition);

				if(CanSeeTarget() && Health.alive){
					// Disabling "run" keeps the layer 2 run from overriding the layer 1 attack.
					animation["run"].enabled = false;
					animation.CrossFadeQueued("attack");
					InstantiateBullet();
					
				}
				
				if(!Health.alive)
					animation.Play("idle");
			}
			else
			{
				// While still out of range, the bot heads to the last known position for up to 3
				// s. The attack ends if the target is not visible afterwards.
				yield return StartCoroutine ("SearchPlayer", lastVisiblePlayerPosition);
				if (!CanSeeTarget())
					break;
			}
			
			yield return null;
			
		}
	}


	//
	//	Logical shit, not feeling for adding any comment here other then it works. Could have broken it down into several sub-functions
	//
	public IEnumerator SearchPlayer (Vector3 position)
	{
		// The timeout is in seconds, counted down by frame time. Seeing the target ends the search
		// early.
		float timeOut = 3.0f;
		while (timeOut > 0)
		{
			MoveTowards(position);
			
			if (CanSeeTarget())
				break;
			
			timeOut-= Time.deltaTime;
			
			yield return null;
		}
	}
	
	//
	//	Rotates towards the player, making the bot keep a more-or-less alVector3atr its back towardcs it when running
	//
	public void RotateTowards ( Vector3 position  )
	{
		
		var relative = position - transform.position;
		// The vector is flattened to the ground plane. Near-zero vectors are skipped so that
		// LookRotation never gets a zero direction.
		relative.y = 0.0f;
		if (relative.magnitude < 0.1f) 
			return; 
		
		// Rotate towards the target
       	transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(relative), rotationSpeed * Time.deltaTime);
		
		// Only the yaw is kept, so the bot stays upright.
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}
	

	//
	//	Running toward the player position
	//
	public void MoveTowards (Vector3 position)
	{
		// Rotate towards the position
		
		var relative = position - transform.position;
		relative.y = 0.0f;
		if (relative.magnitude < 0.5f) 
			return; 
		 
		// Rotate towards the target
       	transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(relative), rotationSpeed * Time.deltaTime);
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
		// Always rotate around the y axis
		var relativeForward = transform.TransformDirection(Vector3.forward);
		
		// Move towards the position (Magic camel dot product to slow down the bot when not facing the target)
		var factor = Vector3.Dot(relativeForward, relative.normalized); 
		
		// Clamping
		factor = Mathf.Clamp01(factor);
		// Speed scales with how closely the bot faces the target. At 60° off, the factor is 0.5,
		// so the default speed of 3 becomes 1.5. At 90° or more, the bot turns in place.
		relativeForward *= (speed * factor);
		
		
		CharacterController moveController = (CharacterController)GetComponent(typeof(CharacterController));
		// SimpleMove takes units per second, ignores the y part and applies gravity itself.
		moveController.SimpleMove(relativeForward);
		animation.Play("run");
	}


	//==========================================================
	//  Picks the most suitable next waypoint based on currentWaypoint
	//	Variables > currentWaypoint: the most current waypoint
	//	Return    > the most suitable next waypoint this script will move to.
	//==========================================================
	public AutoWayPoint PickNextWayPoint (AutoWayPoint currentWaypoint)
	{
		// By default , the current waypoint is also the best 
		// alternative	
		AutoWayPoint bestWayPoint = currentWaypoint;


		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Any dot product is at least -1, so the first connected waypoint other than the current
		// one always beats -10. With no such neighbour, the current waypoint is returned.
		float bestDot=-10.0f;
		
		//
		// Calcualtes the direction in which the enemy should be going
		//
		foreach( AutoWayPoint wayPoint in currentWaypoint.connected )
		{
			Vector3 newDirection = Vector3.Normalize(wayPoint.transform.position - transform.position);
			// The dot product between the forward vector of this object
			// and the direction to the new waypoint will tell us how
			// close the direction to the new waypoint is from "forward". 
			// If the dot product is close to 1, this means that the new
			// waypoint is in the same direction as "forward"
			float dot = Vector3.Dot(newDirection,forward);
			
			// If the new dot product is greater than the previously best,
			// then update the best one here
			if ((dot > bestDot) && wayPoint != currentWaypoint)
			{
				bestDot = dot;
				bestWayPoint = wayPoint;
			}
			
		}
		
		// return this calculated "best" waypoint
		return bestWayPoint;
	}
	
}
