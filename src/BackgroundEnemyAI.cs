/*
 * Drives one background enemy with counters that advance once per physics step. Start shifts it
 * down by transformPositionY, and a shared round flag plus a per-enemy delay later lets it rise
 * back. Once risen it sways sideways, bobs vertically and, if moveForward is set, steps toward -z
 * while growing. Each FixedUpdate measures the player distance and picks Idle or Attack. In Attack
 * it starts the Attack coroutine, which turns toward the player, plays an animation and spawns a
 * projectile. Several flags are static, so one enemy changing a round flag changes it for every
 * instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BackgroundEnemyAI : MonoBehaviour {

	/// <summary>
	/// Strict comparison in CheckStatus: a player exactly this far away leaves the enemy Idle.
	/// </summary>
	public float attackDistance = 7f;
	private EnemyAIStatusB status = EnemyAIStatusB.Idle;
	public Transform hand;
	public Transform player;
	public GameObject fireBall;
	/// <summary>
	/// Minimum seconds between spawned projectiles, enforced through nextFire independently of the
	/// coolDown gate.
	/// </summary>
	public float fireRate = 1.4f;
		
	public GameObject charOrigianl;

	private float nextFire;

	public bool enemyDead;

	public GameObject enemyPos1;

	private int sandalCount = 2;

	private float playerDistance;

	public CharacterController controller;

	/// <summary>
	/// Static, so whichever enemy runs CheckStatus last in a step sets the value the others read.
	/// </summary>
	[System.NonSerialized]
	public static bool isAction = false;

	/// <summary>
	/// Shared by every enemy; while true, a living enemy's Attack only turns it and clears
	/// isAction.
	/// </summary>
	[System.NonSerialized]
	public static bool enemyHit = false;

	private int randInt = 1;

	[System.NonSerialized]
	public bool stunned = false;

	private Vector3 moveVector = Vector3.zero;

	private Vector3 enemyPosition = Vector3.zero;

	private bool moveLeft = false;

	private bool moveRight = false;

	/// <summary>
	/// Seconds before FixedUpdate may start another Attack; reloaded from coolDown each time one
	/// starts.
	/// </summary>
	public float attackTimer;
	public float coolDown;

	private bool particleInstantiate = true;
	private int particleCounter = 0;

	[System.NonSerialized]
	public static bool respawn = false;

	public void Awake () 
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		nextFire = Time.time;
		
		// Each enemy's Awake resets these shared flags for all instances.
		isAction = false;
		enemyHit = false;
	}

	// Use this for initialization
	public void Start () 
	{
		enemyHit = false;
		stunned = false;

		moveVector = new Vector3(10, 0, 0);

		moveLeft = true;
		moveRight = false;

		// Calls generateRandom after one second, then every five seconds.
		InvokeRepeating("generateRandom", 1, 5);

		// Captured before the shift below; only its x is used, as the centre of the sway.
		enemyPosition = transform.position;

		// The bob starts downward, and the rise phases later lift the enemy back in 0.5-unit
		// steps.
		moveDown = true;
		float ypos = transform.position.y - transformPositionY;
		Vector3 position = transform.position;
		position.y = ypos;
		transform.position = position;

		initEndOne = false;
		initEndTwo = false;
		initEndThree = false;

		ouchPlay = false;
		ouchPlaying = false;
	}

	[System.NonSerialized]
	public static int enemyHitCount = 10;

	/// <summary>
	/// Fixed steps spent in one vertical direction before the bob reverses and rests 30 steps.
	/// </summary>
	public int upDownTime;
	public bool moveUp;
	public bool moveDown;
	private int moveCounter = 0;
	/// <summary>
	/// Attack does nothing until the enemy has risen to at least this y.
	/// </summary>
	public float heightOfAction;
	public float moveSpeed;
	public float upDownSpeed;
	private int initCounter = 0;
	public bool initOne;
	public bool initTwo;
	public bool initThree;
	/// <summary>
	/// Round flags shared by all enemies; each pairs with initOne, initTwo or initThree to allow
	/// that rise phase.
	/// </summary>
	[System.NonSerialized]
	public static bool initEndOne;
	[System.NonSerialized]
	public static bool initEndTwo;
	[System.NonSerialized]
	public static bool initEndThree;

	public bool initEndOneSee;

	/// <summary>
	/// Only 10, 15 and 20 are recognised; for other values the phase flag is never cleared.
	/// </summary>
	public float transformPositionY;

	public bool doAction;
	/// <summary>
	/// Compared for equality with a counter starting at 1, so it must be at least 1.
	/// </summary>
	public int actionTime;
	private int actionTimer = 0;

	public bool reInstantiate;

	public bool moveForward;

	private bool startMoving = false;

	private int zMoveCounter = 0;

	private bool stopMove = false;
	private int stopMoveTimer = 0;
	private bool stopUpDown = false;
	private int stopUpDownTimer = 0;
	/// <summary>
	/// Rest at each end of the sway, in fixed steps; like actionTime it must be at least 1.
	/// </summary>
	public int stopTime;

	public bool alreadyHit = false;

	private int attackCounter = 0;

	public AudioClip ouch;

	[System.NonSerialized]
	public bool ouchPlay;

	/// <summary>
	/// Latches so a dead enemy requests the sound once until Start runs again.
	/// </summary>
	private bool ouchPlaying;

	public void Update ()
	{
		// Consumes the request set by Attack and clears it, so each request sounds once.
		if (ouchPlay == true)
		{
			audio.clip = ouch;
			audio.PlayOneShot(ouch);
			ouchPlay = false;
		}
	}

	public void FixedUpdate () 
	{
		initEndOneSee = initEndOne;

		if (initOne == true && initEndOne == true) //on and after start of round
		{
			// Waits actionTime steps, then rises 0.5 per step: 21 steps give 10.5 units, 31 give
			// 15.5 and 41 give 20.5.
			if (doAction == false)
			{
				actionTimer += 1;
				if (actionTimer == actionTime)
				{
					actionTimer = 0;
					doAction = true;
				}
			}
			else
			{
				// initCounter and actionTimer are shared by all three phases, so two active phases
				// add to the same counts.
				initCounter += 1;

				float ypos = transform.position.y + 0.5f;
				Vector3 position = transform.position;
				position.y = ypos;
				transform.position = position;
				
				if (transformPositionY == 10)
				{
					if (initCounter == 21)
					{
						initCounter = 0;
						initOne = false;
					}
				}
				else if (transformPositionY == 15)
				{
					if (initCounter == 31)
					{
						initCounter = 0;
						initOne = false;
					}
				}
				else if (transformPositionY == 20)
				{
					// Only depth 20 clears the shared initEndOne, stopping this phase for every
					// enemy gated on it.
					if (initCounter == 41)
					{
						initCounter = 0;
						initEndOne = false;
						initOne = false;
						if (moveForward == true)
						{
							moveForward = false;
							startMoving = true;
						}
					}
				}
			}
		}
		
		// Same sequence as the first phase, gated by initTwo and initEndTwo.
		if (initTwo == true && initEndTwo == true) //on and after start of round
		{
			if (doAction == false)
			{
				actionTimer += 1;
				if (actionTimer == actionTime)
				{
					actionTimer = 0;
					doAction = true;
				}
			}
			else
			{
				initCounter += 1;
				
				float ypos = transform.position.y + 0.5f;
				Vector3 position = transform.position;
				position.y = ypos;
				transform.position = position;
				
				if (transformPositionY == 10)
				{
					if (initCounter == 21)
					{
						initCounter = 0;
						initTwo = false;
					}
				}
				else if (transformPositionY == 15)
				{
					if (initCounter == 31)
					{
						initCounter = 0;
						initTwo = false;
					}
				}
				else if (transformPositionY == 20)
				{
					if (initCounter == 41)
					{
						initCounter = 0;
						initEndTwo = false;
						initTwo = false;
						if (moveForward == true)
						{
							moveForward = false;
							startMoving = true;
						}
					}
				}
			}
		}

		// Same sequence for initThree; here depth 15 can also start the forward step.
		if (initThree == true && initEndThree == true) //on and after start of round
		{
			if (doAction == false)
			{
				actionTimer += 1;
				if (actionTimer == actionTime)
				{
					actionTimer = 0;
					doAction = true;
				}
			}
			else
			{
				initCounter += 1;
				
				float ypos = transform.position.y + 0.5f;
				Vector3 position = transform.position;
				position.y = ypos;
				transform.position = position;
				
				if (transformPositionY == 10)
				{
					if (initCounter == 21)
					{
						initCounter = 0;
						initThree = false;
					}
				}
				else if (transformPositionY == 15)
				{
					if (initCounter == 31)
					{
						initCounter = 0;
						initThree = false;
						if (moveForward == true)
						{
							print ("moveForward");
							moveForward = false;
							startMoving = true;
						}
					}
				}
				else if (transformPositionY == 20)
				{
					if (initCounter == 41)
					{
						initCounter = 0;
						initEndThree = false;
						initThree = false;
						if (moveForward == true)
						{
							print ("moveForward");
							moveForward = false;
							startMoving = true;
						}
					}
				}
			}
		}

		// With no phase active, the delay still runs so the sway and attacks can begin without a
		// rise.
		if (initOne == false && initTwo == false && initThree == false && initEndOne == true) //before start of round
		{
			actionTimer += 1;
			if (doAction == false)
			{
				if (actionTimer == actionTime)
				{
					actionTimer = 0;
					doAction = true;
				}				
			}
		}

		CheckStatus();

		// Cached for Attack, which compares it with 10 after its wait instead of measuring again.
		playerDistance = (player.position - transform.position).magnitude;

		if (moveLeft == true && PauseScript.paused == false && doAction == true && stopMove == false)
		{
			transform.position = transform.position + new Vector3(moveSpeed, 0, 0);
			// Only the sideways offset from the starting position counts, not the rise, the bob or
			// the step forward.
			if (Mathf.Abs(transform.position.x - enemyPosition.x) > moveSpeed * 10)
			{
				// Example with moveSpeed 0.1: the offset passes 1.0 after about 11 steps, so the
				// enemy reverses and swings about 2.1 units to the other side.
				moveLeft = false;
				moveRight = true;
				stopMove = true;
			}
		}

		if (moveRight == true && PauseScript.paused == false && doAction == true && stopMove == false)
		{
			transform.position = transform.position - new Vector3(moveSpeed, 0, 0);
			if (Mathf.Abs(transform.position.x - enemyPosition.x) > moveSpeed * 10)
			{
				moveRight = false;
				moveLeft = true;
				stopMove = true;
			}
		}

		// When stopTime is reached, the sway resumes in the reversed direction.
		if (stopMove == true)
		{
			stopMoveTimer += 1;
			if (stopMoveTimer == stopTime)
			{
				stopMoveTimer = 0;
				stopMove = false;
			}	
		}

		// In FixedUpdate, Time.deltaTime is the fixed step. Clamping to zero lets the exact zero
		// check below fire.
		if(attackTimer > 0)
			attackTimer -= Time.deltaTime;
			
		if(attackTimer < 0)
			attackTimer = 0;

		//movement of enemy gameObject due status

		if(status == EnemyAIStatusB.Idle)
		{
			Idle();
		}

		else if(status == EnemyAIStatusB.Attack)
		{
			// A coolDown shorter than the 1.2-second wait in Attack lets these coroutines overlap.
			if(attackTimer == 0 && doAction == true)
			{
				StartCoroutine(Attack());
				attackTimer = coolDown;
			}
		}

		// Only draws a debug line; movement is unaffected.
		CheckCollisions();

		// 27 steps of 0.3 move the enemy 8.1 units toward -z and add 6.75 to each scale axis.
		if (startMoving == true)
		{
			zMoveCounter += 1;
			float zpos = transform.position.z - 0.3f;
			Vector3 position = transform.position;
			position.z = zpos;
			transform.position = position;
			transform.localScale = transform.localScale + new Vector3(0.25f, 0.25f, 0.25f);
			animation.CrossFade("walk");
			if (zMoveCounter == 27)
			{
				zMoveCounter = 0;
				startMoving = false;
			}
		}

		// Re-arms particleInstantiate 100 fixed steps after it was cleared.
		if (particleInstantiate == false)
		{
			particleCounter += 1;
			if (particleCounter == 100)
			{
				particleInstantiate = true;
				particleCounter = 0;
			}
		}

		// moveUp is tested first, so if both flags are set the bob goes up.
		if (moveUp == true && PauseScript.paused == false && startMoving == false && stopUpDown == false && stunned == false)
		{
			transform.position = transform.position + new Vector3(0, upDownSpeed, 0);
			moveCounter += 1;
			if (moveCounter == upDownTime)
			{
				moveCounter = 0;
				moveUp = false;
				moveDown = true;
				stopUpDown = true;
			}
		}

		else if (moveDown == true && PauseScript.paused == false && startMoving == false && stopUpDown == false && stunned == false)
		{
			transform.position = transform.position - new Vector3(0, upDownSpeed, 0);
			moveCounter += 1;
			if (moveCounter == upDownTime)
			{
				moveCounter = 0;
				moveDown = false;
				moveUp = true;
				stopUpDown = true;
			}
		}

		// The 30-step rest also freezes while the enemy is stunned.
		if (stopUpDown == true && stunned == false)
		{
			stopUpDownTimer += 1;
			if (stopUpDownTimer == 30)
			{
				stopUpDownTimer = 0;
				stopUpDown = false;
			}
		}
	}
	
	/// <summary>
	/// Sets the shared isAction to match the chosen status.
	/// </summary>
	public void CheckStatus()
	{
		//check player distance

		float distance = (player.position - transform.position).magnitude;
			
		//check ememy  distance from player and idle range
			
		if(distance < attackDistance && Health.alive == true)
		{
			isAction = true;
			status = EnemyAIStatusB.Attack;
		}
			
		else 
		{
			isAction = false;
			status = EnemyAIStatusB.Idle;
		}
	}

	
	//Attack method
	public IEnumerator Attack()
	{
		// Health, stun, height and distance are checked when the coroutine starts; after the wait
		// only nextFire is checked.
		if (Health.alive == true && stunned == false)
		{
		if (transform.position.y >= heightOfAction)
		{
			Vector3 direction = player.transform.position - transform.position;
			
			// The enemy turns to face the player. Pitch and roll are then zeroed so it stays
			// upright.
			transform.rotation = Quaternion.LookRotation (direction);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			if (enemyHit == true && enemyDead == false)
			{
				isAction = false;
			}
			
	
			else
			{	
				// Enemies tagged smithB shoot and others throw, each waiting 1.2 seconds for the
				// animation.
				if (playerDistance <= 10 && enemyDead == false)
				{
					if (this.gameObject.tag == "smithB")
					{
						animation.CrossFade("shoot");
						yield return new WaitForSeconds (1.2f);
					}
					else
					{
						animation.CrossFade("sandalThrow");
						yield return new WaitForSeconds (1.2f);
					}
					// Example: with fireRate 1.4, a projectile at time 5 blocks the next until
					// after 6.4.
					if (Time.time > nextFire) 
					{
						nextFire = Time.time + fireRate;
						
						var clone = (GameObject)Instantiate(fireBall, hand.position, hand.rotation);
						// Keeps the new projectile from colliding with this enemy as it spawns
						// inside it.
						Physics.IgnoreCollision(clone.collider, this.collider);
						
						// Launched along the enemy's facing at 125 units per second for smithB, 10
						// otherwise.
						if (this.gameObject.tag == "smithB")
						{
							clone.rigidbody.velocity = transform.TransformDirection(Vector3.forward * 125);
						}
						else
						{
							clone.rigidbody.velocity = transform.TransformDirection(Vector3.forward * 10);
						}
					}
				}
				else if (enemyDead == true && ouchPlaying == false)
				{
					ouchPlay = true;
					ouchPlaying = true;
				}
			}
		}
		}
	}

	public void generateRandom()
	{
		// The integer overload excludes the upper bound, so randInt is 0 to 4.
		randInt = Random.Range(0,5);
	}
	
	//method that allows the ememy to sense wall collisions
	public void CheckCollisions()
	{
		//CheckWallCollide
		RaycastHit fromUp;
		
		// Casts 5 units along the facing and draws any hit other than itself in the Scene view.
		if(Physics.Raycast (transform.position, transform.forward.normalized, out fromUp, 5))
		{
			if (fromUp.transform != transform)
				Debug.DrawLine(transform.position, fromUp.point, Color.yellow);
		}
	

	}
	
	//method for idle action of the ememy as a Idle status
	public void Idle()
	{
		// smithB enemies keep their current animation instead of crossfading to idle.
		if(this.gameObject.tag == "smithB")
		{
			return;
		}
		else
		{
			animation.CrossFade("idle");
		}
	}
	
		
	public void OnControllerColliderHit (ControllerColliderHit hit) 
	{
	}
	
	public void OnCollisionEnter(Collision other)
	{
	}

}
