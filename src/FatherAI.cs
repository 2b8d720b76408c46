/*
 * Drives an enemy fighter that patrols a waypoint graph, closes in on its target and attacks it,
 * and backs away for a while after taking enough hits. Patrol is the long-running coroutine: each
 * frame it may pick a new waypoint, hands control to AttackPlayer while the target is visible, and
 * otherwise walks on. Other scripts and this one share state through the static flags punchPlay,
 * enemyHit, enemyDead and stunned. Which attack is played depends on randomInt, which
 * generateRandom replaces every 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class FatherAI : MonoBehaviour {
	
	private object attack2Length;
	public Transform player;
	public Transform hand;
	public float speed = 3;
	
	public GameObject fireBall;
	public float rotationSpeed = 5.0f;
	public float shootRange = 15.0f;
	public float shootAngle = 4.0f;
	public float dontComeCloserRange = 5.0f;
	public float delayShootTime = 0.35f;
	public float pickNextWaypointDistance = 10.0f;
	public Transform target;
	public AnimationEvent attackEvent;
	public float tempAttackTime;
	/// <summary>
	/// Earliest time the InstantiateBullet branch can run again, stored truncated to an int; at
	/// Time.time 3.7 it becomes (int)5.2 = 5.
	/// </summary>
	private int nextFire = 0;
	
	public AudioClip punchClip;
	/// <summary>
	/// Raised by MoveTowards and consumed by Update, which plays punchClip once and clears it.
	/// </summary>
	public static bool punchPlay = false;
	/// <summary>
	/// Set only in Start and MoveTowards, so punchPlay is raised at most once after each Start.
	/// </summary>
	private bool punchPlaying;
	
	public static float enemyHitCount = 0;
	public static bool enemyDead = false;
	public static bool enemyHit = false;
	
	/// <summary>
	/// Starts at 1, then takes values 0 to 4 from generateRandom.
	/// </summary>
	private int randomInt = 1;
	
	public static bool stunned = false;
	
	public float hitLife = 5.0f;
	
	public GameObject hitExplosion;
	
	/// <summary>
	/// Limits hit explosions: cleared when one spawns, restored by FixedUpdate after 30 fixed
	/// steps.
	/// </summary>
	private bool particleInstantiate = true;
	
	private int particleCounter = 0;
	
	public float enemyRotationSpeed = 2;
	
	private int team;
	
	private bool retreat = false;
	private bool isFleeing = false;
	private bool isAttacking = false;
	private bool isMovingBackward = false;
	
	
	private float retreatTime;
	
	private float moveTowardsTime;
	
	
	/// <summary>
	/// Counts hits registered inside AttackPlayer; 30 trigger a retreat.
	/// </summary>
	private int bossHitCount = 0;
	
	private bool gamePaused = false;
	
	
	public void Awake ()
	{
		attackEvent = new AnimationEvent ();
		animation.AddClip (animation ["walk"].clip, "walk");
		// Stored so InstantiateBullet can place attackEvent at the end of the punch clip.
		tempAttackTime = animation["punch"].clip.length;
	}
	
	
	public void Start ()
	{
		gamePaused = PauseScript.paused;
		// Statics keep their values across instances and scene loads, so they are reset here.
		stunned = false;
		enemyDead = false;
		enemyHitCount = 0;
		StartCoroutine(Patrol());
		
		animation["idle"].layer = 1;
		// In legacy animation the higher layer wins, so walk overrides idle, punch and kick until
		// AttackPlayer disables it.
		animation["walk"].layer = 2;
		animation["punch"].layer = 1;
		animation["kick"].layer = 1;
		randomInt = 1;
		
		// First call after 1 second, then every 3 seconds.
		InvokeRepeating("generateRandom", 1 , 3);
		attackEvent.functionName = "InstantiateBullet"; 
		punchPlay = false;
		punchPlaying = false;
		
	}
	
	public void Update()
	{
		gamePaused = PauseScript.paused;
		var getPosition = transform.position;
	    // Pins depth to a fixed z so movement stays on one plane.
	    getPosition.z = 4.576107f;
		transform.position = getPosition;
		
		if (punchPlay == true)
		{
			audio.clip = punchClip;
			audio.PlayOneShot(punchClip);
			punchPlay = false;
		}
	}
	
	
	public void FixedUpdate()
	{
		if (!particleInstantiate)
		{
			// With a 0.02 s fixed step, 30 steps re-enable the explosion after 0.6 s.
			particleCounter++;
			
			if (particleCounter == 30)
			{
				particleInstantiate = true;
				particleCounter = 0;
			}
				
		}
		
	}
	
	
	public IEnumerator Patrol()
	{
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest (transform.position);
	
		while (true) {
		
			// When we reach the destination point 
			// move on to the next one
			Vector3 waypointPosition = curWayPoint.transform.position;
			// Within 10 units of the current waypoint, switch to the best connected one.
			if (Vector3.Distance (waypointPosition, transform.position) < pickNextWaypointDistance)
				curWayPoint = PickNextWayPoint (curWayPoint);
		
			// The attack coroutine runs to its end before patrolling continues.
			if (CanSeeTarget() && !retreat)
				yield return StartCoroutine("AttackPlayer");
			else if (retreat)
			{
				yield return StartCoroutine("MoveBackwards");
			}
			
			MoveTowards (waypointPosition);
		
			yield return null;
		}
	}
	
	
	public void InstantiateBullet()
	{
		
		
		if (Time.time > nextFire && !stunned)
		{
			// E.g. at Time.time 2.2, nextFire becomes 3, so the next branch runs only after 3 s.
			nextFire = (int)(Time.time + 1.5f);
		
			attackEvent.time = tempAttackTime;
			animation["punch"].weight = 0.5f;
		} 
	}
	
	
	public bool CanSeeTarget ()
	{
		// Beyond 20 units the target counts as unseen regardless of obstacles.
		if (Vector3.Distance (transform.position, target.position) > 20)
			return false;
	
		RaycastHit hit;
		// A line of sight exists if the first collider hit is the target, or if nothing is hit at
		// all.
		if (Physics.Linecast (transform.position, target.position, out hit))
			return hit.transform == target;
		else
			return Physics.Linecast(transform.position, target.position) == false;
	}
	
	
	public IEnumerator AttackPlayer ()
	{
		if (!retreat && !gamePaused)
		{
			Vector3 lastVisiblePlayerPosition = target.position;
			while (true) 
			{
				if (target == null)
					yield break;
				
				var distance = Vector3.Distance (transform.position, target.position);
				// Gives up once the target is more than three times shootRange away (45 units by
				// default).
				if (distance > shootRange * 3)
					yield break;
					
				lastVisiblePlayerPosition = target.position;
			
				if (distance > dontComeCloserRange && !enemyDead)
					MoveTowards (lastVisiblePlayerPosition);
					
				if (distance <= dontComeCloserRange)
				{
					RotateTowards (lastVisiblePlayerPosition);
					if (CanSeeTarget () && Health.alive && !stunned)
					{
						animation["walk"].enabled = false;
					
						// A pending hit is consumed here, with at most one explosion per 0.6 s
						// window.
						if (enemyHit && !enemyDead)
						{
							if (particleInstantiate)
							{
								Instantiate(hitExplosion, transform.position, Quaternion.identity);
								particleInstantiate = false;
							}
							
							
							enemyHit = false;
							bossHitCount++;
							
							// After 30 hits the enemy retreats and the counter resets.
							if (bossHitCount >= 30)
							{
								retreat = true;
								MoveBackwards();
								bossHitCount = 0;
								yield break;
							}
						}
						
						else if (enemyDead)
						{
							yield return new WaitForSeconds(0.5f);
						}
						
						else if (distance < 7 && !gamePaused) //we are close enough to the player, attack!
						{
							// randomInt 1 and 3 punch, 2 and the rest (0, 4) kick; every choice
							// passes -0.2 to Health.UpOrDown.
							if (randomInt == 1)
							{
								animation.CrossFade("punch");
								Health.UpOrDown(-0.2f);
							}
							
							else if (randomInt == 2)
							{
								animation.CrossFade("kick");
								Health.UpOrDown(-0.2f);
							}
							
							else if (randomInt == 3)
							{
								animation.CrossFade("punch");
								Health.UpOrDown(-0.2f);
							}
							
							else
							{
								animation.CrossFade("kick");
								Health.UpOrDown(-0.2f);
							}
						}
					}
					if (Health.alive == false)
					{
					 	animation.Play("idle");
					}
				}
				
				else
				{
					// Out of range: walk to the last seen position for up to 3 seconds, and end
					// the attack if the target is still not visible.
					yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
					if (!CanSeeTarget())
					{
						yield break;
					}
					
				}
				yield return null;
			}
		}
	}
	
	
	public void generateRandom() {
		
		// The integer overload excludes the maximum, giving 0 to 4.
		randomInt = Random.Range(0, 5);		
	}
	
	
	public IEnumerator SearchPlayer (Vector3 position)
	{
		var timeOut = 3.0f;
		
		while(timeOut > 0)
		{
			MoveTowards (position);
		
			if (CanSeeTarget ())
				yield break;
		
			timeOut -= Time.deltaTime;
			yield return null;
		}
	}
	
	public void RotateTowards (Vector3 position)
	{
		if (!retreat)
		{
			Vector3 direction = position - transform.position;
			// Flattened so rotation is about the vertical axis only.
			direction.y = 0;
			
			if (direction.magnitude < 0.1f)
				return;
			
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		}
	}
	
	public void MoveTowards(Vector3 position)
	{
		
		// No movement while dead, retreating, fading in a level or paused.
		if (!enemyDead && !retreat && !FadingScript.showingLevel && !gamePaused)
		{
			if (!punchPlaying)
			{
				punchPlay = true;
				punchPlaying = true;
			}
			
			Vector3 direction = position - transform.position;
			direction.y = 0;
				
			if (direction.magnitude < 0.5f)
				return;
			
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			// Speed is scaled by how well the enemy faces its goal, so it turns before walking; at
			// 60 degrees off, dot is 0.5 and speed 3 becomes 1.5, and facing away gives 0.
			float dot = Vector3.Dot(forward, direction.normalized);
			dot = Mathf.Clamp01(dot);
			
			direction = forward * speed * dot;
			
			
			((CharacterController)GetComponent(typeof(CharacterController))).SimpleMove (direction);
			transform.animation["walk"].speed = 1.0f;
			animation.Play("walk");
		}
	}
	
	
	public AutoWayPoint PickNextWayPoint (AutoWayPoint currentWaypoint)
	{
		var forward = transform.TransformDirection(Vector3.forward);
	
		AutoWayPoint bestWayPoint = currentWaypoint;
		// Below any possible dot (-1 minimum), so the first neighbour other than the current one
		// is always accepted; with no neighbours the current waypoint is returned.
		float bestDot = -10;
	
		foreach (AutoWayPoint w in currentWaypoint.connected)
		{
			Vector3 direction = (w.transform.position - transform.position).normalized;
			float dot = Vector3.Dot (direction, forward);
		
			if (dot > bestDot && w != currentWaypoint) // don't allow to go backward on the waypoint
			{
				bestDot = dot;
				bestWayPoint = w;   
			}
		}
	
		return bestWayPoint;
	}
	
	public void MoveBackwards()
	{
		if (retreat)
		{
			// Points away from the player; the enemy moves along its own backward axis with the
			// walk clip reversed.
			Vector3 direction = transform.position - player.position;
			direction.y = 0;
				
			if (direction.magnitude < 0.5f)
				return;
			
			Vector3 forward = -transform.TransformDirection(Vector3.forward);
			float dot = Vector3.Dot(forward, direction.normalized);
			dot = Mathf.Clamp01(dot);
			
			direction = forward * speed * dot;
			((CharacterController)GetComponent(typeof(CharacterController))).SimpleMove (direction);
			transform.animation["walk"].speed = -1.0f;
			animation.Play("walk");
			
			if (!gamePaused)
			{
				// Counts calls while unpaused; each passes 0.08 to Health.UpOrDown, and after 50
				// calls the retreat ends.
				retreatTime += 1;
				Health.UpOrDown(0.08f);
				if (retreatTime == 50)
				{
					retreatTime = 0;
					retreat = false;
				}
			}
		} 
	}
	
	
	public void OnGUI()
	{
	}
}
