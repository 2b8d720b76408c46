/*
 * Drives an enemy that patrols a waypoint graph and then chases and fights a target. Start
 * launches the Patrol coroutine, which moves between waypoints and hands control to AttackPlayer
 * whenever CanSeeTarget succeeds. AttackPlayer closes in, shoots at mid range and fights
 * hand-to-hand up close, and calls SearchPlayer when the target moves away. Update consumes flags
 * set by the coroutines (sound, explosion cooldown), and static hit and death flags are shared
 * with other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyPatrolScript : MonoBehaviour
{
	object attack2Length;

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
	/// Game time, truncated to whole seconds, after which InstantiateBullet may fire again.
	/// </summary>
	int nextFire;

	/// <summary>
	/// enemyDead, enemyHit and enemyHitCount are static, so every enemy instance reads and clears
	/// the same values.
	/// </summary>
	[System.NonSerialized]
	public static bool enemyDead = false;
	[System.NonSerialized]
	public static bool enemyHit = false;
	/// <summary>
	/// Picks the melee move in AttackPlayer: 1 is kick, 2 is punch, 3 is ghotra, and 0 or 4 is
	/// punch.
	/// </summary>
	int randomInt;
	[System.NonSerialized]
	public bool stunned = false;
	[System.NonSerialized]
	public static int enemyHitCount = 10;
    public float hitLife = 5.0f;
	public GameObject hitExplosion;
	/// <summary>
	/// False for 30 frames after a hit explosion spawns, so a hit produces at most one explosion in
	/// that window.
	/// </summary>
	bool particleInstantiate = true;
	int particleCounter;
	public float enemyRotationSpeed = 2;
	public AudioClip ouch;
	/// <summary>
	/// Set by AttackPlayer and consumed by Update, which plays the ouch clip once. ouchPlaying
	/// keeps it from being set again.
	/// </summary>
	[System.NonSerialized]
	public bool ouchPlay = false;
	bool ouchPlaying = false;

	public virtual void Awake()
	{
		attackEvent = new AnimationEvent();

		// Registers the existing run clip again under the name run.
		animation.AddClip(animation ["run"].clip, "run");
		
		// The punch clip length becomes the time of the attack event.
		tempAttackTime = animation["punch"].clip.length;
	}

	public virtual void Start()
	{
        stunned = false;
		StartCoroutine (Patrol ());
		// Idle and sandal share layer 1, and run is on layer 2.
		animation["idle"].layer = 1;
		animation["run"].layer = 2;
		animation["sandal"].layer = 1;

		randomInt = 1;
		// randomInt starts at 1 (kick) and is redrawn every 5 seconds, beginning 1 second after
		// Start.
		InvokeRepeating("generateRandom", 1, 5);

		attackEvent.functionName = "InstantiateBullet";

		ouchPlay = false;
		ouchPlaying = false;
	}

	public virtual void Update()
	{
        // Counts frames while explosions are blocked and re-enables them on the 30th.
        if (!particleInstantiate)
        {
            particleCounter++;
            if (particleCounter == 30)
            {
                particleInstantiate = true;
				particleCounter = 0;
            }
        }

		if (ouchPlay)
		{
			audio.clip = ouch;
			audio.PlayOneShot (ouch);
			ouchPlay = false;
		}

		// Pins the z coordinate to a fixed value every frame.
		Vector3 position = this.rigidbody.transform.position;
		position.z = 4.576107f;
		this.rigidbody.transform.position = position;
	}

	public virtual IEnumerator Patrol ()
	{
        // Patrol starts from the waypoint nearest the enemy's position.
        AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position);

		while (true)
		{
			// The position is read before the waypoint may advance, so this frame still steers
			// toward the old waypoint.
			Vector3 waypointPosition = curWayPoint.transform.position;

			if (Vector3.Distance(waypointPosition, transform.position) < pickNextWaypointDistance)
            {
                curWayPoint = PickNextWayPoint(curWayPoint);
            }

			if (CanSeeTarget())
            {
				// Patrol pauses here until AttackPlayer ends, then resumes on the current
				// waypoint.
				yield return StartCoroutine("AttackPlayer");
            }

			MoveTowards(waypointPosition);
			yield return null;
		}
	}

	public virtual void InstantiateBullet()
	{
		if (Time.time > nextFire) {
			if (!stunned) {
					// Because of the int cast, a shot at time 10.2 sets nextFire to 11, so the
					// next shot can come 0.8 seconds later.
					nextFire = (int)(Time.time + 1.5f);
					attackEvent.time = tempAttackTime;
					animation ["sandal"].weight = 0.5f;
					GameObject shot = (GameObject)Instantiate(fireBall, hand.position, hand.rotation);
					// Keeps the fireball from colliding with the enemy that fired it.
					Physics.IgnoreCollision (shot.collider, this.collider);
					shot.rigidbody.velocity = transform.TransformDirection (Vector3.forward * 20);
			}
		}
	}

	public virtual bool CanSeeTarget ()
	{
		// A target more than 20 units away is never seen, whatever the line of sight.
		if (Vector3.Distance(transform.position, target.position) > 20)
        {
			return false;
        }
		
		RaycastHit hit = new RaycastHit();
		
        // With a collider on the line, the target counts as seen only if it is the first thing
        // hit.
        if (Physics.Linecast(transform.position, target.position, out hit))
        {
			return hit.transform == target;
        }
		else if (Physics.Linecast(transform.position, target.position))
        {
			return false;
        }

		return true;
	}

	public virtual IEnumerator AttackPlayer ()
	{

		Vector3 lastVisiblePlayerPosition = target.position;
		
		while (true)
		{
			// The loop ends if the target is destroyed, or if it gets farther than three times
			// shootRange (45 with the defaults).
			if (target == null)
            {
				yield break;
            }

			float distance = Vector3.Distance(transform.position, target.position);
            if (distance > (shootRange * 3f))
            {
                yield break;
            }

			lastVisiblePlayerPosition = target.position;

			if (distance > dontComeCloserRange)
            {
				MoveTowards(lastVisiblePlayerPosition);
            }
			
			// With the default dontComeCloserRange of 5, the enemy stops advancing inside 5 units
			// and only turns to face the target.
			if (distance <= dontComeCloserRange)
			{
				RotateTowards(lastVisiblePlayerPosition);
				if (CanSeeTarget () && Health.alive && !stunned) {
					animation ["run"].enabled = false;
					// enemyHit and enemyDead are static, so a hit or death flagged for one enemy
					// affects every enemy running this branch.
					if (enemyHit && !enemyDead) {
						if(HeroAnimation.heroAnimationName == "ghotra")
							transform.Rotate(Vector3.forward * Time.deltaTime * enemyRotationSpeed);
						else
							animation.CrossFade("hit");
						if (particleInstantiate)
						{
							Instantiate(hitExplosion, transform.position, Quaternion.identity);
							particleInstantiate = false;
						}
					}
					else if (enemyDead){
						transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);

						if (!ouchPlaying)
						{
							ouchPlay = true;
							ouchPlaying = true;
						}
						// While dead, each pass waits half a second, which slows the spin and
						// sound logic.
						yield return new WaitForSeconds(0.5f);
					}
					else {
						// Inside 5 units this branch covers 2 to 5: the enemy throws a sandal and
						// tries to shoot. Only distances under 2 reach the melee branch.
						if (distance < 7 && distance >= 2) {
							animation.CrossFade ("sandal");
							InstantiateBullet();

						} else if (distance < 5){
							if (randomInt == 1)
							{
								animation.CrossFade ("kick");
								// Each melee move takes 0.05 health unless
								// KhabsaTimerScript.isKhabsa is set, and it repeats every frame
								// the enemy stays in range.
								if(!KhabsaTimerScript.isKhabsa)
									Health.UpOrDown(-0.05f);

							} else if(randomInt == 2) {
								animation.CrossFade ("punch");
								if(!KhabsaTimerScript.isKhabsa)
									Health.UpOrDown(-0.05f);

							} else if(randomInt == 3) {
								animation.CrossFade ("ghotra");
								if(!KhabsaTimerScript.isKhabsa)
									Health.UpOrDown(-0.05f);

							} else {
								animation.CrossFade ("punch");
								if(!KhabsaTimerScript.isKhabsa)
									Health.UpOrDown(-0.05f);
							}
						}
					}
				}

				if (!Health.alive)
					animation.Play("idle");
			}
	
			else
			{
				// Beyond range the enemy runs toward the last seen position for up to 3 seconds,
				// and the attack ends if the target is still not visible.
				yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
				if (!CanSeeTarget())
					yield break;
			}
			
			yield return null;
		}
	}

	public virtual void generateRandom()
	{
		// The integer overload excludes the upper bound, so values run from 0 to 4.
		randomInt = Random.Range(0, 5);
	}

	public virtual IEnumerator SearchPlayer (Vector3 position)
	{
		float timeOut = 3;
		
		// SearchPlayer ends early when the target is seen, or after 3 seconds of frame time.
		while (timeOut > 0)
		{
			MoveTowards(position);
			if (CanSeeTarget())
				yield break;
				
			timeOut -= Time.deltaTime;
			yield return null;
		}
    }

	public virtual void RotateTowards (Vector3 position)
	{
		Vector3 direction = position - transform.position;
		// The height difference is dropped so the enemy only turns about the vertical axis.
		direction.y = 0;
		
		if (direction.magnitude < 0.1f)
			return;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed*Time.deltaTime);
		// Zeroes x and z rotation so the Slerp cannot tilt the enemy.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	public virtual void MoveTowards (Vector3 position)
	{
		if (!stunned) {
			Vector3 direction = position - transform.position;
			direction.y = 0;
			
			// Within half a unit the enemy stops, which avoids jitter and a zero-length
			// LookRotation.
			if (direction.magnitude < 0.5f)
				return;
			
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed*Time.deltaTime);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			var forward = transform.TransformDirection(Vector3.forward);
			// Speed is scaled by how closely the enemy faces the goal, so it turns in place before
			// moving. Facing 90 degrees or more away gives a speed of 0.
			var targetSpeed = speed * Mathf.Clamp01(Vector3.Dot(forward, direction.normalized));

			direction = forward * targetSpeed ;
			(GetComponent(typeof(CharacterController)) as CharacterController).SimpleMove(direction);
			animation.Play("run");
		}
	}

	public virtual AutoWayPoint PickNextWayPoint (AutoWayPoint currentWaypoint)
	{
        var forward = transform.TransformDirection(Vector3.forward);

        AutoWayPoint bestWayPoint = currentWaypoint;
        // Dot products of unit vectors lie between -1 and 1, so the first connected node other
        // than the current one always beats -10.
        var bestDot = -10.0f;

        // For all connected nodes
        foreach (AutoWayPoint nextWayPoint in currentWaypoint.connected)
        {
            var direction = (nextWayPoint.transform.position - transform.position).normalized;

            var dot = Vector3.Dot(direction, forward);

            if (dot > bestDot && nextWayPoint != currentWaypoint)
            {
                bestDot = dot;
                bestWayPoint = nextWayPoint;
            }
        }

        // With no other connected nodes, the current waypoint is returned unchanged.
        return bestWayPoint;
	}

    public virtual void Main()
    {
    }
}
