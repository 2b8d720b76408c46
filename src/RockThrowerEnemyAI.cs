/*
 * Runs a rock-throwing enemy entirely from fixed-step counters in FixedUpdate. Start sinks it by
 * transformPositionY, and a rise phase lifts it back once the matching initOne/Two/Three flag and
 * the shared initEnd flag are both set, which also turns on doAction. With doAction on, it sways
 * sideways, and it bobs up and down whenever it is not walking or pausing. CheckStatus picks Idle
 * or Attack from the player's distance, and Attack throws a rock behind a cooldown. Several flags
 * are static, so every instance and BackgroundEnemyAI read and write the same values.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class RockThrowerEnemyAI : MonoBehaviour
{
	//variables

	public float attackDistance = 7;
	 RockThrowerStatus status = RockThrowerStatus.Idle;
	public Transform hand;
	public Transform player;
	public GameObject fireBall;
	public float fireRate = 1.4f;
	public GameObject charOriginal;
	float nextFire;
	public bool enemyDead;
	public GameObject enemyPos1;
	int rockCount = 2;
	float playerDistance;
	public CharacterController controller;
	/// <summary>
	/// An int compared with the float attackTimer, which is why attackTimer is clamped to exactly
	/// zero before the attack test.
	/// </summary>
	static int ZERO = 0;
	/// <summary>
	/// These statics are shared by all rock throwers, so Awake and Start on any instance reset them
	/// for every instance.
	/// </summary>
	public static bool isAction = false;
	public static bool enemyHit = false;
	public int enemyHitCount;
	int randInt = 1;
	public bool stunned = false;
	Vector3 moveVector = Vector3.zero;
	Vector3 enemyPosition = Vector3.zero;
	bool moveLeft;
	bool moveRight;
	public float attackTimer;
	public float coolDown;
	bool particleInstantiate = true;
	int particleCounter;
	public static bool respawn;
	public int upDownTime;
	public bool moveUp;
	public bool moveDown;
	int moveCounter;
	public float heightOfAction;
	public float moveSpeed;
	public float upDownSpeed;
	int initCounter;
	public bool initOne;
	public bool initTwo;
	public bool initThree;
	/// <summary>
	/// These properties forward to BackgroundEnemyAI's statics, so setting them here changes that
	/// class's state as well.
	/// </summary>
	public static bool initEndOne
	{
		get { return BackgroundEnemyAI.initEndOne; }
		set { BackgroundEnemyAI.initEndOne = value; }
	}
	public static bool initEndTwo
	{
		get { return BackgroundEnemyAI.initEndTwo; }
		set { BackgroundEnemyAI.initEndTwo = value; }
	}
	public static bool initEndThree
	{
		get { return BackgroundEnemyAI.initEndThree; }
		set { BackgroundEnemyAI.initEndThree = value; }
	}
	public bool initEndOneSee;
	public float transformPositionY;
	public bool doAction;
	public int actionTime;
	int actionTimer;
	public bool reInstantiate;
	public bool moveForward;
	bool startMoving;
	int zMoveCounter;
	bool stopMove;
	int stopMoveTimer;
	bool stopUpDown;
	int stopUpDownTimer;
	public int stopTime;
	public bool alreadyHit;
	int attackCounter;
	public AudioClip ouch;
	public bool ouchPlay;
	bool ouchPlaying;
	
	
	public void Awake ()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		nextFire = Time.time;
		isAction = false;
		enemyHit = false;
	}

	public void Start ()
	{
		enemyHit = false;
		stunned = false;
		moveVector = new Vector3(10,0,0);
		moveLeft = true;
		moveRight = false;
		// Calls generateRandom after 1 second and then every 5 seconds.
		InvokeRepeating("generateRandom", 1, 5);
		// The sway is measured from this x, captured before the sinking below changes y.
		enemyPosition = transform.position;
		moveDown = true;

		/// new code
		float yTemp = transform.position.y - transformPositionY;
		// yTemp holds the placed height minus transformPositionY, the drop that the rise phase
		// climbs back.
		Vector3 tempVector = transform.position;
		tempVector.y = yTemp;
		transform.position = tempVector;
		    
		initEndOne = false;
		initEndTwo = false;
		initEndThree = false;

		ouchPlay = false;
		ouchPlaying = false;
	    
	}
	
	public void Update ()
	{
		// Attack only raises ouchPlay; clearing it here keeps the clip from replaying on every
		// frame.
		if(ouchPlay){
			audio.clip = ouch;
			audio.PlayOneShot(ouch);
			ouchPlay = false;
		}
	}

	public void FixedUpdate ()
	{
		// Copies the shared static into an instance field so this instance can show it.
		initEndOneSee = initEndOne;

		////new code change
		if(initOne == true && initEndOne == true){
			// Waits actionTime fixed steps before the rise starts; the same actionTimer and
			// initCounter serve all three phases.
			if(doAction == false){
				actionTimer++;
				if(actionTimer == actionTime){
					actionTimer = 0;
					doAction = true;
				}
			}
			else{
				initCounter++;
				float yTemp = transform.position.y + .5f;
				Vector3 tempVector = transform.position;
				tempVector.y = yTemp;
				transform.position = tempVector;
				
				// Each step adds 0.5, so for transformPositionY 10 the 21 steps lift it 10.5, and
				// for 20 the 41 steps lift it 20.5.
				if(transformPositionY == 10){
					if(initCounter == 21){
						initCounter = 0;
						initOne = false;
					}
				}
				else if(transformPositionY == 15){
					if(initCounter == 31){
						initCounter = 0;
						initOne = false;
					}
				}
				else if(transformPositionY == 20){
					if(initCounter == 41){
						initCounter = 0;
						initEndOne = false;
						initOne = false;
						// Only the highest rise hands off to the forward walk when moveForward is
						// set.
						if(moveForward){
							moveForward = false;
							startMoving = true;
						}
						
					}
				}
			}
		}
		
		if(initTwo == true &&  initEndTwo){
			if(doAction == false){
				actionTimer++;
				if(actionTimer == actionTime){
					actionTimer = 0;
					doAction = true;
				}
			}
			else{
				initCounter++;
				float yTemp = transform.position.y + .5f;
				Vector3 tempVector = transform.position;
				tempVector.y = yTemp;
				transform.position = tempVector;
				
				if(transformPositionY == 10){
					if(initCounter == 21){
						initCounter = 0;
						initTwo = false;
					}
				}
				else if(transformPositionY == 15){
					if(initCounter == 31){
						initCounter = 0;
						initTwo = false;
					}
				}
				else if(transformPositionY == 20){
					if(initCounter == 41){
						initCounter = 0;
						initEndTwo = false;
						initTwo = false;
						if(moveForward){
							moveForward = false;
							startMoving = true;
						}
					}
				}
			}
		}
		
		if(initThree == true && initEndThree){
			if(doAction == false){
				actionTimer++;
				if(actionTimer == actionTime){
					actionTimer = 0;
					doAction = true;
				}
			}
			else{
				initCounter++;
				float yTemp = transform.position.y + .5f;
				Vector3 tempVector = transform.position;
				tempVector.y = yTemp;
				transform.position = tempVector;
				
				if(transformPositionY == 10){
					if(initCounter == 21){
						initCounter = 0;
						initThree = false;
					}
				}
				else if(transformPositionY == 15){
					if(initCounter == 31){
						initCounter = 0;
						initThree = false;
						// Unlike the first two phases, the third also starts the forward walk at
						// height 15.
						if(moveForward){
							print ("moveForward");
							moveForward = false;
							startMoving = true;
						}
					}
				}
				else if(transformPositionY == 20){
					if(initCounter == 41){
						initCounter = 0;
						initEndThree = false;
						initThree = false;
						if(moveForward){
							print ("moveForward");
							moveForward = false;
							startMoving = true;
						}
					}
				}
			}
		}
		
		// With all phases done but initEndOne still set, doAction switches on after another
		// actionTime steps.
		if(initOne == false && initTwo == false && initThree == false && initEndOne){
			actionTimer++;
			if(doAction == false && actionTimer == actionTime){
				actionTimer = 0;
				doAction = true;
			}
		}
		/////////////////////
		
		CheckStatus ();
		// Cached each step for Attack, which reads it instead of measuring again.
		playerDistance = (player.position - transform.position).magnitude;
		
		//new code change

			if(moveLeft && !PauseScript.paused && doAction == true && stopMove == false)
			{
				transform.position = transform.position + new Vector3(moveSpeed,0,0);
				// The sway reverses once the sideways offset from the starting position exceeds ten
				// steps of moveSpeed. It then pauses for stopTime fixed steps.
				if(Mathf.Abs(transform.position.x - enemyPosition.x) > moveSpeed * 10)
				{
					moveLeft = false;
					moveRight = true;
					stopMove = true;
				}
			}
			if(moveRight && !PauseScript.paused && doAction == true && stopMove == false)
			{
				// With moveSpeed 0.1, the first leg reverses after 11 steps at offset 1.1, and
				// this leg goes on to offset -1.1, which takes 22 steps.
				transform.position = transform.position - new Vector3(moveSpeed,0,0);
				if(Mathf.Abs(transform.position.x - enemyPosition.x) > moveSpeed * 10)
				{
					moveRight = false;
					moveLeft = true;
					stopMove = true;
				}
			}
		
		// Holds the sway for stopTime fixed steps after each reversal.
		if(stopMove == true){
			stopMoveTimer++;
			if(stopMoveTimer == stopTime){
				stopMoveTimer = 0;
				stopMove = false;
			}
		}
		////////////////////

		if(attackTimer > ZERO)
		{
			// In FixedUpdate deltaTime is the fixed step, so with coolDown 2 this reaches zero
			// after about 2 seconds.
			attackTimer -= Time.deltaTime;
		}

		if(attackTimer < ZERO)
		{
			// Clamping makes the exact test against zero in the Attack case succeed.
			attackTimer = ZERO;
		}

		switch (status) {
		case RockThrowerStatus.Idle:
			Idle();
			break;
			
		case RockThrowerStatus.Attack:
			if (attackTimer == ZERO && doAction == true) 
			{
				// The coroutine is restarted after every cooldown, and inside it the nextFire
				// check against fireRate gates the actual throw as well.
				StartCoroutine(Attack());
				attackTimer = coolDown;
			}
			break;
		}

		CheckCollisions ();

		//new code change
		if(startMoving)
		{
			// The walk lasts 27 steps, moving 8.1 units toward -z in total and growing the scale
			// by 6.75 on each axis.
			zMoveCounter++;
			float zTemp = transform.position.z -.3f;
			Vector3 tempVector = transform.position;
			tempVector.z = zTemp;
			transform.position = tempVector;
			transform.localScale = transform.localScale + new Vector3(.25f,.25f,.25f);
			animation.CrossFade("walk");
			if(zMoveCounter == 27){
				zMoveCounter = 0;
				startMoving = false;
			}
		}
		
		if(particleInstantiate == false){
			particleCounter++;
			if(particleCounter == 100){
				particleInstantiate = true;
				particleCounter = 0;
			}
		}

		// Each bob moves upDownTime steps of upDownSpeed, then rests 30 steps before reversing;
		// Start sets moveDown, so the first bob goes down.
		if(moveUp && !PauseScript.paused && !startMoving && !stopUpDown){
			transform.position = transform.position + new Vector3(0,upDownSpeed,0);
			moveCounter++;
			if(moveCounter == upDownTime){
				moveCounter = 0;
				moveUp = false;
				moveDown = true;
				stopUpDown = true;
			}
		}
		else if(moveDown && !PauseScript.paused && !startMoving && !stopUpDown){
			transform.position = transform.position - new Vector3(0,upDownSpeed,0);
			moveCounter++;
			if(moveCounter == upDownTime){
				moveCounter = 0;
				moveDown = false;
				moveUp = true;
				stopUpDown = true;
			}
		}
		if(stopUpDown){
			stopUpDownTimer++;
			if(stopUpDownTimer == 30){
				stopUpDownTimer = 0;
				stopUpDown = false;
			}
		}
	}

	public virtual void CheckStatus ()
	{
		// isAction is static, so after each update it reflects the last instance that ran this
		// check.
		float distance = (player.position - transform.position).magnitude;
		if(distance < attackDistance && Health.alive == true)
		{
			isAction = true;
			status = RockThrowerStatus.Attack;
		}
		else
		{
			isAction = false;
			status = RockThrowerStatus.Idle;
		}
	}

	public virtual IEnumerator  Attack ()
	{
		// Nothing happens until the rise has reached heightOfAction; the enemy then turns to face
		// the player, keeping only its yaw.
		if(Health.alive == true && stunned == false){
			if(transform.position.y >= heightOfAction){
				Vector3 direction = player.transform.position - transform.position;
			
				transform.rotation = Quaternion.LookRotation(direction);
				transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
			
				if(enemyHit == true && enemyDead == false)
				{
					isAction = false;
				}
				else if(playerDistance <= 10 && enemyDead == false)
				{
					animation.CrossFade ("rockthrow");
					// The rock spawns from the hand's position after this wait, so it leaves from
					// wherever the animation has moved the hand.
					yield return new WaitForSeconds(1.2f);
				
					if (Time.time > nextFire)
					{
						nextFire = Time.time + fireRate;
						GameObject clone = (GameObject)Instantiate (fireBall,hand.position, hand.rotation);
						// Stops the new rock from colliding with the thrower's own collider as it
						// leaves the hand.
						Physics.IgnoreCollision(clone.collider, collider);
						clone.rigidbody.velocity = transform.TransformDirection (Vector3.forward * 10);
					}
				}
				else if (enemyDead == true && ouchPlaying == false) 
				{
					// Update plays the clip on its next run. ouchPlaying limits the cry to once.
					ouchPlay = true;
					ouchPlaying = true;
				}
			}
		}
	}
	
	public virtual void CheckCollisions ()
	{
		RaycastHit hit;
		hit = new RaycastHit();
		// Casts 5 units straight ahead and only draws a yellow debug line to whatever it hits
		// first, other than itself.
		if (Physics.Raycast (transform.position, transform.forward.normalized, out hit, 5) && hit.transform != transform)		
			Debug.DrawLine (transform.position, hit.point, Color.yellow);
	}

	public virtual void Idle ()
	{
		animation.CrossFade("scratch");
	}
	
	public virtual void  OnControllerColliderHit ( ControllerColliderHit hit  )
	{
	}

	public void OnCollisionEnter (Collision other) 
	{

	}
	
	public virtual void  generateRandom ()
	{
		// The integer overload excludes the upper bound, so this yields 0 to 4.
		randInt = UnityEngine.Random.Range(0,5);
	}
	
}
