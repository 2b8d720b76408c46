using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the boss from the Patrol coroutine. The static flags are shared by every BossAI instance
/// and are also changed from outside this class.
/// </summary>
[System.Serializable]
public class BossAI : MonoBehaviour
{
	public Transform player;
	public Transform hand;
	// BOSS STATS
	public float speed = 3.0f;
	public GameObject fireBall;
	public float rotationSpeed = 5.0f;
	public float shootRange = 15.0f;
	public float shootAngle = 4.0f;
	public float dontComeCloserRange = 5.0f;
	public float delayShootTime = 0.35f;
	// FIND PLAYER
	public float pickNextWaypointDistance = 10.0f;
	public Transform target;
	private object attack2Length;
	// ANIMATION
	public AnimationEvent attackEvent; //EVENTS
	public float tempAttackTime;
	
    /// <summary>
    /// Stored as an int, so the cooldown end is truncated: at Time.time 10.7 it becomes 12 (12.2
    /// cut down).
    /// </summary>
    private int nextFire = 0;		// NEXT FIRE OF ATTACK	
	public static float enemyHitCount = 0;	// HIT COUNT
	public static bool enemyDead = false;		// DEATH
	public static bool enemyHit = false;		//HIT
	private int randomInt;
	public static bool stunned = false;	// STUNN
	public float hitLife = 5.0f;
	public GameObject hitExplosion; 	//	HIT ANIMATION
	bool particleInstantiate = true;	// HIT PARTICLE
	int particleCounter = 0;
	
	public float enemyRotationSpeed = 2.0f;
	private int team;
	private bool retreat = false;
	private bool isFleeing;
	private bool isAttacking;
	private bool isMovingBackward;
	private float retreatTime = 0.0f;
	private float moveTowardsTime = 0.0f;
	private int bossHitCount = 0;
	
	private bool gamePaused = false;
	
	// PUNCH SOUND
	public AudioClip punchClip;
	public static bool punchPlay = false;
	/// <summary>
	/// Only cleared in Start, so MoveTowards asks for the punch sound at most once per run of this
	/// component.
	/// </summary>
	bool punchPlaying = false;

	public virtual void Awake()
	{
		 attackEvent = new AnimationEvent();
		animation.AddClip(animation["walk"].clip,"walk");
		tempAttackTime = animation["frontpunch"].clip.length;
	}

	public virtual void  Start ()
	{
		// The statics keep their values across scene loads, so each Start resets them.
		gamePaused = PauseScript.paused;
		stunned = false;
		enemyDead = false;
		enemyHitCount = 0;
		StartCoroutine(Patrol());
		
		animation["idle"].layer = 1;
		// Walk sits on a higher layer than idle and the punches, so AttackPlayer disables walk
		// before punching.
		animation["walk"].layer = 2;
		animation["frontpunch"].layer = 1;
		animation["uppunch"].layer = 1;
		
		randomInt = 1;
		// Rerolls the attack variant every 3 s, starting after 1 s.
		InvokeRepeating( "generateRandom", 1, 3 );
		attackEvent.functionName = "InstantiateBullet";
		punchPlay = false;
		punchPlaying = false;
	}
	
	public virtual void Update()
	{
		gamePaused = PauseScript.paused;
		// Pins z every frame to keep the boss on a fixed depth plane.
		Vector3 position = transform.position;
		position.z = 4.576107f;
		transform.position = position;
		if (punchPlay)
		{
			audio.clip = punchClip;			
			
			audio.PlayOneShot(punchClip);
			// Cleared after playing so each request plays the clip once.
			punchPlay = false;
		}
	}
	
	public virtual void  FixedUpdate ()
	{
		if (!particleInstantiate){
			particleCounter++;
			// The hit particle cooldown is 30 physics steps, about 0.6 s at a 0.02 s fixed
			// timestep.
			if (particleCounter == 30)
			{
				particleInstantiate = true;
				particleCounter = 0;
			}	
		}
	}
	
	public virtual IEnumerator  Patrol ()
	{
		//FIND THE CLOSEST WAYPOINT TO THE BOSS
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position);
				while (true)
				{
				 
						// SET A VECTOR3 POSITION EQUALS CURRENT WAYPOINT POSITION
						Vector3 waypointPosition = curWayPoint.transform.position;
					
					  // CHECK IF DISTANCE BETWEEN WAYPOINTS AND BOSS IS LESS THE X DIST, IF SO, PICK THE NEXT WAYPOINT	
						if(Vector3.Distance(waypointPosition,transform.position)<pickNextWaypointDistance)
						{
							curWayPoint = (PickNextWayPoint(curWayPoint));
						}
					
					// Each started coroutine runs to its end before patrol resumes.
					if(CanSeeTarget() && !retreat)
					{ 
						yield return StartCoroutine("AttackPlayer");
					}
				
					else if(retreat)
					{
						yield return StartCoroutine("MoveBackwards");
					}
					
					
					
						
					MoveTowards(waypointPosition);
					
					yield return null;
				}
				
	}
	
	public virtual void  InstantiateBullet ()
	{
		if(! (Time.time <= nextFire) && !stunned)
		{
           // next fire = current time + one and a half seconds
           nextFire = (int)(Time.time + 1.5f);
		attackEvent.time = tempAttackTime;
		animation["frontpunch"].weight = 0.5f;
  // end of fire code.
		}
	}

	public virtual bool  CanSeeTarget ()
	{
		
		RaycastHit hit = new RaycastHit();
		bool  targetVisible;
		
		// Beyond 20 units the target is never visible, whatever the line of sight.
		if(Vector3.Distance(transform.position,target.position) > 20)
			return false;
		
		// Visible if the first thing hit is the target, or if nothing blocks the line at all.
		if(Physics.Linecast(transform.position,target.position,out hit))
			targetVisible = hit.transform == target;
		else
			targetVisible = !Physics.Linecast(transform.position,target.position) && true;
		
		return targetVisible;
		
	}
	
	public virtual IEnumerator  AttackPlayer ()
	{
		// TRIGGER ANIMATION
		// Retreat and pause are checked only on entry, not inside the loop.
		if(!retreat && !gamePaused)
		{
		Vector3 lastVisiblePlayerPosition = target.position;
		while (true)
		{
			if (target == null)
				yield break;
			
			float distance = Vector3.Distance(transform.position,target.position);
			// With the default range of 15 the chase is dropped past 45 units.
			if(distance > shootRange * 3)
				yield break;
				
			lastVisiblePlayerPosition = target.position;
			
		
			
			if(distance > dontComeCloserRange && !enemyDead)
				MoveTowards(lastVisiblePlayerPosition);
			
			if(distance <= dontComeCloserRange)
			{
				RotateTowards(lastVisiblePlayerPosition);

				if(CanSeeTarget() && Health.alive && !stunned)
				{
					animation["walk"].enabled = false;
					
					// Each registered hit consumes enemyHit. The explosion spawns at most once per
					// particle cooldown.
					if(enemyHit && !enemyDead)
					{
						if (particleInstantiate)
						{
							GameObject.Instantiate(hitExplosion, transform.position, Quaternion.identity);
							particleInstantiate = false;
						}
						enemyHit = false;
						bossHitCount += 1;
						// After 30 hits the boss retreats, and the attack ends so Patrol takes the
						// retreat branch.
						if (bossHitCount >= 30)
						{
							retreat = true;	
							MoveBackwards();
							bossHitCount = 0;
							yield break;
						}
					}
					else if(enemyDead)
					{
						yield return new WaitForSeconds(0.5f);
					}
					else if(distance < 7 && !gamePaused)
					{	
						// randomInt is 0 to 4: 2 and 3 throw an uppunch, the rest a frontpunch.
						// Each branch deals 0.12 every loop pass, which is once per frame.
						if (randomInt == 1)
						{
							animation.CrossFade("frontpunch");
							Health.UpOrDown(-0.12f);
						} else if (randomInt == 2)
						{
							animation.CrossFade("uppunch");
							Health.UpOrDown(-0.12f);
						}else if (randomInt == 3)
						{
							animation.CrossFade("uppunch");
							Health.UpOrDown(-0.12f);
						}
						else
						{
							animation.CrossFade("frontpunch");
							Health.UpOrDown(-0.12f);
						}
					}
				}
				
				if(!Health.alive)
					animation.Play("idle");
				
			}
			else
			{
			
				// Walks to the last seen position for up to 3 s and ends the attack if the target
				// is still hidden.
				yield return StartCoroutine("SearchPlayer",lastVisiblePlayerPosition);

				if(!CanSeeTarget())
					yield break;
			} 

					
			yield return null;
		}
		}
	}
	
	public virtual void generateRandom() 
		{
			// The int overload excludes the maximum, giving 0 to 4.
			randomInt = Random.Range (0, 5);
		}
	
	public virtual IEnumerator  SearchPlayer ( Vector3 position  ){
		float timeOut = 3.0f;
		
		while (timeOut > 0)
		{
			MoveTowards(position);
			
			if(CanSeeTarget())
				yield break;
			
			timeOut -= Time.deltaTime;
			yield return null;
		}
	}
	
	public virtual void  RotateTowards ( Vector3 position  ){
		if (!retreat)
		{
		Vector3 direction = position - transform.position;
		direction.y = 0;
		// Skips near-zero directions, since LookRotation needs a non-zero vector.
		if(direction.magnitude < 0.1f)
			return;
		
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(direction),rotationSpeed * Time.deltaTime);
		// Keeps only yaw so the boss never tilts.
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		}
	}
	
	public virtual void  MoveTowards ( Vector3 position  ){
		// IF BOSS IS ALIVE
		if (!enemyDead && !retreat && !FadingScript.showingLevel && !gamePaused)
		{
			if (punchPlaying == false)
			{
				punchPlay = true;
				punchPlaying = true;
			}
			
			
			// COMPUTE POSITION OF THE WAYPOINT AND BOSS. SET THE Y TO 0 SO THE BOSS DOESNT FLY
			Vector3 direction = position - transform.position;
			direction.y = 0;
			
			// BOSS WILL MOVE TO THE WAYPOINT
			if(direction.magnitude < 0.5f)
				return;
		
			// BOSS WILL ROTATE WITH REGARDS TO THE WAYPOINT POSITION
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(direction),rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
			// BOSS WILL MOVE WITH REGARDS TO ITS SPEED
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			// Speed scales with how far the boss faces the target. At 60 degrees off it moves at
			// 0.5 times speed; facing away it turns in place.
			float speedModifier = Vector3.Dot(forward,direction.normalized);
			speedModifier = Mathf.Clamp01(speedModifier);
			direction = forward * speed * speedModifier;
		
			// BOSS WILL WALK BY USING CONTROLLER
			GetComponent<CharacterController>().SimpleMove(direction);
			animation.Play("walk");
		}
	}
		
		
	
	public virtual AutoWayPoint  PickNextWayPoint ( AutoWayPoint currentWaypoint  ){
		// GET BOSS FORWARD DIRECTION
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// SET NEXT WAYPOINT TO BE THE CURRENT
		AutoWayPoint nextWayPoint = currentWaypoint;
		
		// Below any possible dot (minimum -1), so the first connected waypoint is always taken.
		// With no connections the current one is returned.
		float nextDot = -10.0f;
		
		// FOR EACH WAYPOINT CONNECTED TO THE CURRENT PATH, MOVE TO THE NEXT WAYPOINT WITH REGARDS TO POSITION IN PATH
		foreach(AutoWayPoint waypoint in currentWaypoint.connected)
		{
			// DIRECTION of BOSS = WAYPOINT GIVEN BY PATH - BOSS POSITION
			Vector3 direction = Vector3.Normalize(waypoint.transform.position - transform.position);
		
			// DOT = DIRECTION of BOSS DOTTED WITH THE WAYPOINT POSITION IN PATH
			float dot =  Vector3.Dot(direction,forward);
	
			// IF DOT IS GREATER THAN PREV DOT AND NEW WAYPOINT IS NOT THE CURRENT WAYPOINT, THEN GO
			if(dot>nextDot && waypoint != currentWaypoint)
			{
				nextDot = dot;
				nextWayPoint = waypoint;
			}
			
		}
		
		// RETURN THE NEXT WAYPOINT AS THE NEW WAYPOINT
		return nextWayPoint;
		
	}
	
	public virtual void MoveBackwards()
	{
		if (retreat)
		{
			// Points away from the player on the ground plane.
			Vector3 direction = transform.position - player.transform.position;
			direction.y = 0;
		
			// BOSS WILL MOVE TO THE WAYPOINT
			if(direction.magnitude < 0.5f)
				return;
			
			
			// BOSS WILL MOVE WITH REGARDS TO ITS SPEED
			Vector3 forward = -transform.TransformDirection(Vector3.forward);
			// Uses the boss's back. Nothing rotates the boss while retreating, so it only moves
			// when its back already faces away.
			float speedModifier = Vector3.Dot(forward,direction.normalized);
			speedModifier = Mathf.Clamp01(speedModifier);
			direction = forward * speed * speedModifier;
		
			// BOSS WILL WALK BY USING CONTROLLER
			GetComponent<CharacterController>().SimpleMove(direction);
			animation.Play("idle");
			if (!gamePaused)
			{
				// Counts calls rather than time. 50 unpaused calls heal 50 times 0.08, which is
				// 4.0, then end the retreat.
				retreatTime += 1.0f;
				Health.UpOrDown(0.08f);
				if (retreatTime == 50)
				{
					retreatTime = 0;
					retreat = false;	
				}
			}
		}
		
	}
	
	public virtual void  OnGUI (){
				}
		
	
	public virtual void  Main (){
	}
}
