/*
 * Moves an enemy along a graph of AutoWayPoint nodes and switches to attacking a target it can
 * see. Start launches the Patrol coroutine, which steps toward the current waypoint each frame
 * and, when CanSeeTarget succeeds, waits on AttackPlayer. AttackPlayer closes in, then picks a
 * ranged or melee animation by distance and by randomInt, which generateRandom refreshes every
 * five seconds; when the target is out of close range it runs SearchPlayer for up to three
 * seconds. Awake must run before Start, because Start sets the function name on the attackEvent
 * that Awake creates.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EnemyPatrol2Script : MonoBehaviour
{
	public Transform player;

	public Transform hand;

	public float speed = 3;

	public GameObject fireBall;

	public float rotationSpeed = 5f;

	public float shootRange = 15f;

	public float shootAngle = 4f;

	public float dontComeCloserRange = 5f;

	public float delayShootTime = 0.35f;

	public float pickNextWaypointDistance = 10f;

	public Transform target;

	private object attack2Length;

	public AnimationEvent attackEvent;

	public float tempAttackTime;

	/// <summary>
	/// Holds the time of the next allowed shot, truncated to a whole number. At Time.time 10.8 it
	/// becomes (int)12.3 = 12, so the next shot can come about 1.2 seconds later.
	/// </summary>
	private int nextFire;

	/// <summary>
	/// These statics are shared by every instance of this script.
	/// </summary>
	[NonSerialized]
	public static bool enemyDead;

	[NonSerialized]
	public static bool enemyHit;

	[NonSerialized]
	public static int enemyHitCount = 10;

	private int randomInt;

	public virtual void Awake()
	{
		attackEvent = new AnimationEvent ();
		animation.AddClip(animation["run"].clip, "run");
		tempAttackTime = animation["punch"].clip.length;
		print("tempAttackTime:: " + tempAttackTime);
	}

	public virtual void Start()
	{
		StartCoroutine(this.Patrol());
		// Run is on layer 2, above idle and sandal on layer 1, so it takes priority when several
		// of these play together.
		this.animation["idle"].layer = 1;
		this.animation["run"].layer = 2;
		this.animation["sandal"].layer = 1;
		this.randomInt = 1;
		InvokeRepeating("generateRandom", 1, 5);
		attackEvent.functionName = "InstantiateBullet";
	}

	public virtual IEnumerator Patrol()
	{
		AutoWayPoint currentWaypoint = AutoWayPoint.FindClosest(this.transform.position);
		while (true)
		{
			Vector3 position = currentWaypoint.transform.position;
			// The position is read before the waypoint switches, so this frame still steps toward
			// the old waypoint.
			if (Vector3.Distance(position , this.transform.position) < this.pickNextWaypointDistance)
			{
				currentWaypoint = this.PickNextWayPoint(currentWaypoint);
			}
			if (this.CanSeeTarget())
			{
				// Patrolling is suspended until the attack coroutine ends.
				yield return StartCoroutine("AttackPlayer");
			}
			this.MoveTowards(position);
			yield return null;
		}
	}

	public virtual void InstantiateBullet()
	{
		if (Time.time <= this.nextFire)
		{
			return;
		}
		this.nextFire = (int)(Time.time + 1.5f);
		attackEvent.time = tempAttackTime;
		animation["sandal"].weight = 0.5f;
		// The projectile spawns at the hand and ignores the shooter's own collider. It is launched
		// at 20 units per second along the enemy's forward axis.
		GameObject clone = (GameObject)Instantiate(this.fireBall, this.hand.position, this.hand.rotation);
		Physics.IgnoreCollision(clone.collider, this.collider);
		clone.rigidbody.velocity = this.transform.TransformDirection(Vector3.forward * 20);
	}

	public virtual bool CanSeeTarget()
	{
		if (Vector3.Distance(this.transform.position , this.target.position) > 20)
		{
			print("far away from player.......");
			return false;
		}
		RaycastHit hit = default(RaycastHit);
		// Visible only if the first thing the line hits is the target itself. If nothing is hit,
		// the second linecast repeats the test and returns true.
		if (Physics.Linecast(this.transform.position, this.target.position, out hit))
		{
			return hit.transform == this.target;
		}
		return Physics.Linecast(this.transform.position, this.target.position) == false;
	}

	public virtual IEnumerator AttackPlayer()
	{
		Vector3 lastVisiblePlayerPosition = this.target.position;
		while (true)
		{
			if (this.target == null)
			{
				yield break;
			}
			float distance = Vector3.Distance(this.transform.position , this.target.position);
			// With the defaults the attack is abandoned beyond 45 units (3 × 15).
			if (distance > this.shootRange * 3)
			{
				yield break;
			}
			lastVisiblePlayerPosition = this.target.position;
			if (distance > this.dontComeCloserRange)
			{
				this.MoveTowards(lastVisiblePlayerPosition);
			}
			// Inside this block the distance is at most dontComeCloserRange. With the default of
			// 5, the sandal branch covers 2 to 5 units and melee covers anything under 2.
			if (distance <= this.dontComeCloserRange)
			{
				this.RotateTowards(lastVisiblePlayerPosition);
				if (this.CanSeeTarget() && Health.alive){
					animation["run"].enabled = false;
					if (EnemyPatrol2Script.enemyHit && !EnemyPatrol2Script.enemyDead) {
						this.animation.CrossFade("hit");
					}
					else if (EnemyPatrol2Script.enemyDead) {
						this.animation.CrossFade("death");
					}
					else if (!(distance >= 7) && !(distance < 2)) {
						this.animation.CrossFade("sandal");
						this.InstantiateBullet();
					}
					else if (!(distance >= 5))
						if (randomInt == 1) {
							this.animation.CrossFade("kick");
							if (!KhabsaTimerScript.isKhabsa) Health.UpOrDown(-0.05f);
						}
						else if (randomInt == 2) {
							this.animation.CrossFade("punch");
							if (!KhabsaTimerScript.isKhabsa) Health.UpOrDown(-0.05f);
						}
						else if (randomInt == 3) {
							this.animation.CrossFade("ghotra");
							if (!KhabsaTimerScript.isKhabsa) Health.UpOrDown(-0.05f);
						}
						else {
							this.animation.CrossFade("punch");
							if (!KhabsaTimerScript.isKhabsa) Health.UpOrDown(-0.05f);
						}
				}
				if (!Health.alive) {
					this.animation.Play("idle");
				}
			}
			else
			{
				// Beyond close range the enemy has already taken one approach step. SearchPlayer
				// returns at once if the target is still visible, and otherwise the attack ends.
				yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
				if (!this.CanSeeTarget())
				{
					yield break;
				}
			}
			yield return null;
		}
	}

	public virtual void generateRandom()
	{
		// The integer overload excludes the upper bound, giving values 0 to 4.
		randomInt = UnityEngine.Random.Range(0, 5);
	}

	public virtual IEnumerator SearchPlayer(Vector3 position)
	{
		float timeOut = 3f;
		while (timeOut > 0)
		{
			this.MoveTowards(position);
			if (this.CanSeeTarget())
			{
				yield break;
			}
			timeOut -= Time.deltaTime;
			yield return null;
		}
	}

	public virtual void RotateTowards(Vector3 position)
	{
		Vector3 direction = position - this.transform.position;
		direction.y = 0;
		// Stops turning once the enemy is within 0.1 units horizontally of the point.
		if (direction.magnitude < 0.1f)
		{
			return;
		}
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(direction), this.rotationSpeed * Time.deltaTime);
		// Clears pitch and roll so only the yaw is kept.
		this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
	}

	public virtual void MoveTowards(Vector3 position)
	{
		Vector3 direction = position - this.transform.position;
		direction.y = 0;
		if (direction.magnitude < 0.5f)
		{
			return;
		}
		this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(direction), this.rotationSpeed * Time.deltaTime);
		this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0); 
		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		// Scales speed by how closely the enemy faces its goal. At 60° off, the dot is 0.5, giving
		// 1.5 units per second at speed 3; at 90° or more it only turns in place.
		float speedModifier = Vector3.Dot(forward, direction.normalized);
		speedModifier = Mathf.Clamp01(speedModifier);
		direction = forward * this.speed * speedModifier;
		((CharacterController)this.GetComponent(typeof(CharacterController))).SimpleMove(direction);
		animation.Play("run");
	}

	public virtual AutoWayPoint PickNextWayPoint(AutoWayPoint currentWaypoint)
	{
		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		AutoWayPoint bestWayPoint = currentWaypoint;
		// Starts below any possible dot product (minimum −1), so the first neighbour other than
		// the current waypoint always wins. With no such neighbour, the current waypoint is
		// returned.
		float bestDot = -10;
		foreach (AutoWayPoint potentialWaypoint in currentWaypoint.connected)
		{
			Vector3 direction = Vector3.Normalize(potentialWaypoint.transform.position - this.transform.position);
			float dot = Vector3.Dot(direction, forward);
			if (dot > bestDot && potentialWaypoint != currentWaypoint)
			{
				bestDot = dot;
				bestWayPoint = potentialWaypoint;
			}
		}
		return bestWayPoint;
	}

	public virtual void Main()
	{
	}
}
