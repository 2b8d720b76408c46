/*
 * Drives an enemy that patrols a waypoint graph, closes in on the target once it is seen, and
 * trades melee blows within 5 units. The Patrol coroutine runs every frame and hands control to
 * AttackPlayer whenever CanSeeTarget succeeds, waiting for it before looping again. AttackPlayer
 * reads the shared static hit and dead flags to choose between a hit reaction, a death spin and
 * destruction, or a punch or kick that lowers Health. generateRandom and Update feed it state:
 * randomInt picks the attack, and a 30-frame counter re-arms the hit particle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MummyScript : MonoBehaviour
{
	private object attack2Length;
	public Transform player;
	public Transform hand;
	public float speed = 3;
	public GameObject fireBall;
	public float rotationSpeed = 5.0f;
	
	public float shootRange = 15.0f;
	public float shootAngle = 4.0f;
	public float dontComeCloserRange = 10.0f;

	public float delayShootTime = 0.35f;
	
	public float pickNextWaypointDistance = 10.0f;
	
	public Transform target;
	public AnimationEvent attackEvent = new AnimationEvent();
	public float tempAttackTime;
	/// <summary>
	/// Compared against Time.time as a whole number of seconds, because the next allowed shot time
	/// is truncated to an int when stored.
	/// </summary>
	private int nextFire;
	
	/// <summary>
	/// These statics are shared by every MummyScript instance, so one enemy being hit or dead sets
	/// the flag for all of them.
	/// </summary>
	public static int enemyHitCount = 10;
	public static bool enemyDead = false;
	public static bool enemyHit = false;
	
	private int randomInt;
	public bool stunned;
	
	public float hitLife = 5;
	public GameObject hitExplosion;
	
	/// <summary>
	/// When false, a hit explosion was just spawned; Update sets it back to true after 30 frames so
	/// at most one explosion appears per window.
	/// </summary>
	private bool particleInstantiate = true;
	private int particleCounter;
	
	public float enemyRotationSpeed = 2;
	
	public AudioClip ouch;
	
	public bool ouchPlay = false;
	private bool ouchPlaying = false;
	
	void Awake()
	{
		attackEvent = new AnimationEvent();
		
		animation.AddClip(animation["walk"].clip, "walk");
		
		// The punch clip's length is cached here because InstantiateBullet copies it into the
		// attack event's time.
		tempAttackTime = animation["punch"].clip.length;
	}
	
	void Start()
	{
		stunned = false;
		// Patrol runs for the object's lifetime, so target must be assigned and at least one
		// AutoWayPoint must exist before this point.
		StartCoroutine(Patrol());
		
		animation["walk"].layer = 1;
		animation["punch"].layer = 2;
		animation["kick"].layer = 1;	
		
		randomInt = 1;
		// Refreshes randomInt every 5 seconds after a 1 second delay; until the first call the
		// punch branch (value 1) is used.
		InvokeRepeating("generateRandom", 1, 5);
		
		ouchPlay = false;
		ouchPlaying = false;
	}
	
	void Update()
	{
		if(particleInstantiate == false)
		{
			particleCounter += 1;	
			
			if (particleCounter == 30)
			{
				particleInstantiate = true;
				particleCounter = 0;
			}
		}
	}
	
	IEnumerator Patrol()
	{
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position);
		while(true)
		{
			Vector3 waypointPosition = curWayPoint.transform.position;
			// Advances to a connected waypoint once within pickNextWaypointDistance, so the enemy
			// never has to reach a waypoint exactly.
			if(Vector3.Distance(waypointPosition, transform.position) < pickNextWaypointDistance)
				curWayPoint = PickNextWayPoint(curWayPoint);
		
			if(CanSeeTarget())
				yield return StartCoroutine("AttackPlayer");
			else
				MoveTowards(waypointPosition);
			yield return null;
		}
	}
	
	void InstantiateBullet()
	{	
		if(Time.time <= nextFire)
		{ 	   }
		else if(stunned){		}
		else
		{
			// The shot time is truncated: at Time.time 3.8 nextFire becomes 5, so the next shot
			// waits 1.2 seconds rather than 1.5.
			nextFire = (int)(Time.time + 1.5f); 
			
			attackEvent.time = tempAttackTime;
			
			animation["kick"].weight = 0.5f;
			
			GameObject clone = Instantiate(fireBall, hand.position, hand.rotation) as GameObject;
			
			Physics.IgnoreCollision(clone.GetComponent(typeof(Collider)) as Collider, collider);
			
			clone.rigidbody.velocity = transform.TransformDirection(Vector3.forward*20);
		}
	}
	
	bool CanSeeTarget()
	{
		// Sight is limited to 20 units. A linecast that hits something counts only if it hits the
		// target itself; a clear line also counts as seeing.
		if(Vector3.Distance(transform.position, target.position) <= 20)
		{
			RaycastHit hit;
			if (Physics.Linecast(transform.position, target.position, out hit))
				return (hit.transform == target);
			else if(!Physics.Linecast(transform.position, target.position) )
				return true;
		}
		return false;
	}
	
	IEnumerator AttackPlayer()
	{
		Vector3 lastVisiblePlayerPosition = target.position;
		
		if(target == null)
			yield break;
	
		float distance = Vector3.Distance(transform.position, target.position);
		
		// Targets beyond three times shootRange (45 units by default) end the attack at once, and
		// Patrol resumes.
		if(distance > shootRange*3)
			yield break;
		
		lastVisiblePlayerPosition = target.position;
		
		if(Mathf.Abs(distance) > 5)
			MoveTowards(lastVisiblePlayerPosition);
			
		if(Mathf.Abs(distance) <= 5)
		{
			RotateTowards(lastVisiblePlayerPosition);
			
			if ( CanSeeTarget() == true &&  Health.alive && stunned ==  false) 
			{
				animation["walk"].enabled = false;
				
				if(enemyHit && !enemyDead)
				{
					if(HeroAnimation.heroAnimationName == "ghotra")
					{
						print("Static enemy ghotra...........");
						transform.Rotate(Vector3.forward * Time.deltaTime * enemyRotationSpeed);
					}
						
					if(particleInstantiate)
					{
						Instantiate(hitExplosion, transform.position, Quaternion.identity);
			
						particleInstantiate = false;
						
						yield return new WaitForSeconds(0.5f);
						
						// Clearing this static after the half-second wait lets every instance
						// attack again, not only this one.
						enemyHit = false;
					}
				}
				else if(enemyDead)
				{
					transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
					
					// The ouchPlaying guard makes ouchPlay go true only once, even though this
					// branch can run on several frames before the object is destroyed.
					if(ouchPlaying == false)
					{
						ouchPlay = true;
						ouchPlaying = true;
					}
					
					yield return new WaitForSeconds(0.5f);
					Destroy(gameObject);
				}
				else if(!enemyHit && !enemyDead)
				{
					// From 4 to 5 units away a kick is always used. Closer than 4, randomInt (0 to
					// 4) chooses: 1 and 3 punch, other values kick. Each attack lowers Health by
					// 0.3 unless isKhabsa is set.
					if(distance <= 5 && distance >= 4)
					{
						animation.CrossFade("kick");
						if(!KhabsaTimerScript.isKhabsa)
							Health.UpOrDown(-0.3f);
					}
					else if(distance <= 5)
					{	if(randomInt == 1)
						{
							animation.CrossFade("punch");
							if(!KhabsaTimerScript.isKhabsa)
								Health.UpOrDown(-0.3f);
						}
						else if(randomInt == 2)
						{
							animation.CrossFade("kick");
							if(!KhabsaTimerScript.isKhabsa)
								Health.UpOrDown(-0.3f);
						}
						else if(randomInt == 3)
						{
							animation.CrossFade("punch");
							if(!KhabsaTimerScript.isKhabsa)
								Health.UpOrDown(-0.3f);
						}
						else
						{
							animation.CrossFade("kick");
							if(!KhabsaTimerScript.isKhabsa)
								Health.UpOrDown(-0.3f);
						}
					}
				}
			}
			
			if(!Health.alive)
					animation.Play("walk");
		}
		else
		{
			// Chases the last seen position for up to 3 seconds, ending early if the target comes
			// back into sight.
			yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
			if(!CanSeeTarget())
				yield break;
		}
		yield return null;
	}	
	
	void generateRandom()
	{
		randomInt = Random.Range(0,5);
	}
	
	IEnumerator SearchPlayer(Vector3 position)
	{
		float timeOut = 3;
		while(timeOut > 0)
		{
			MoveTowards(position);
			if(CanSeeTarget())
				yield break;
			timeOut -= Time.deltaTime;
			yield return null;
		}		
	}
	
	void RotateTowards(Vector3 position)
	{
		Vector3 dir = position - transform.position;
		dir.y = 0;
		// Closer than 0.1 units horizontally there is no stable direction to look along, so the
		// rotation is left unchanged.
		if(dir.magnitude < 0.1f)
			return ;
		dir.y = 0;
		transform.rotation = Quaternion.Slerp(transform.rotation, 
       			     		Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
		
		// Keeps only the yaw, clearing any pitch or roll, for example the roll added by the hit
		// and death spins.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	
	void MoveTowards(Vector3 position)
	{
		Vector3 dir = position - transform.position;
		
		dir.y = 0;
		// Stops within 0.5 units horizontally to avoid jittering around the destination.
		if(dir.magnitude < 0.5f)
			return ;
		
		RotateTowards(position);
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		float d = Vector3.Dot(forward, dir.normalized);
		d = Mathf.Clamp01(d);
		d = 1;
		
		dir = forward * speed * d;
		
		(GetComponent(typeof(CharacterController)) as CharacterController).SimpleMove(dir);
		
		animation.Play("walk");
	}
	

	AutoWayPoint PickNextWayPoint(AutoWayPoint currentWaypoint)
	{
		// Choose next waypoint based on turning towards us
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		// Starts below the lowest possible dot product (-1), so any connected waypoint other than
		// the current one can win; if there is none, the current waypoint is returned.
		float smallestAngle = -10;
		AutoWayPoint closestWaypoint = currentWaypoint;
		foreach (AutoWayPoint next in currentWaypoint.connected)
		{
			Vector3 heading = Vector3.Normalize(next.transform.position - transform.position);
			// A higher dot product means the waypoint lies closer to straight ahead, which avoids
			// sharp turns.
			float dir = Vector3.Dot(heading, forward);
			if (dir > smallestAngle && next != currentWaypoint)
			{
				smallestAngle = dir;
				closestWaypoint = next;				
			}	
		}
		return closestWaypoint;
	}
}
