/*
 * Controls the player hero in a side-scrolling level through a CharacterController, with most
 * coordination done through public static flags that other scripts set and read. Awake and Start
 * read the level number from the scene name and reset that shared state. FixedUpdate walks the
 * hero in automatically at the start of a level, then applies joystick movement, gravity and
 * facing, and starts a CheckCollision coroutine on every step. CheckCollision casts rays along the
 * hero's right axis to damage or remove enemies, destroy barriers and, at RightBound, raise a
 * per-level cut scene flag. Update plays requested sounds, picks throw targets from touches and
 * launches a projectile once HeroAnimation raises a throw flag. Triggers stop forward movement at
 * stage points.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// FixedUpdate fetches this controller with GetComponent on every step and moves the hero only
/// through controller.Move.
/// </summary>
[RequireComponent (typeof(CharacterController))]
	
public class PlayerNewScript : MonoBehaviour {
	/// <summary>
	/// Set in Awake from the scene name. It selects the auto-walk length in FixedUpdate, the damage
	/// rules in CheckCollision, which cut scene RightBound raises, and which levels reset
	/// enemyKilled at triggers.
	/// </summary>
	public static int level = 0;
	private int walkTime;
	public float normalSpeed = 6.0f; // The walking speed
	/// <summary>
	/// Starts at 6 and scales the joystick direction in FixedUpdate. The running branch switches it
	/// to runSpeed, so from then on a full joystick push of 1 gives 12 units per second.
	/// </summary>
	private float speed = 6.0f; // The walking speed
	public float runSpeed = 12.0f; // The running speed
	/// <summary>
	/// Rewritten as speed * 1.4 in the running branch, for example 12 * 1.4 = 16.8 at the default
	/// runSpeed.
	/// </summary>
	private float jumpSpeed = 0.06f;
	public float gravity = 20.0f; // Gravity
	/// <summary>
	/// Yaw in degrees, 0 or 180. FixedUpdate writes it to transform.eulerAngles on every unpaused
	/// step, and Update forces it back to 0 before each aimed throw.
	/// </summary>
	public static int facingAngle = 0;
	public static bool bounceOffEnemyHead = false;
	
	/// <summary>
	/// Set after each controller.Move from the CollidedBelow bit of the returned flags. It gates
	/// both the opening auto-walk and joystick movement.
	/// </summary>
	public static bool grounded = false;
	private bool canThrow = true;
	
	public float yRotation = 0.0f;
	
	
	public AudioClip jumpSound;
	private int lookCounter = 0;
	private int health = 5;
	
	/// <summary>
	/// Cleared in Awake. FixedUpdate applies walking and joystick movement only while it is false.
	/// </summary>
	public static bool isDead = false;
	private CharacterController controller;
	private CollisionFlags flags;
	public GameObject enemyPos1, enemyPos2;
	public GameObject enemy2Pos1, enemy2Pos2;
	
	public float locX = 5.5f;
	public float locY = 0.2f;
	public int sizeX = 500;
	public int sizeY = 40;
	
	private Vector2 beginLocation;
	private Vector2 endLocation;
	private bool isMoving = false;
	private bool isColliding = false;
	private Vector2 velocity;
	public float smoothTime = 0.15f;
	private Vector2 newCubePos;
	public string tagToMove = "moveable";
	RaycastHit hit;
	Ray debugRay;
	public float damping = 6.0f;
	public Transform hand;
	public GameObject handSandal;
	public GameObject handSandal2;
	public GameObject fireBall;
	public GameObject fireBall2;
	public float fireRate = 1f;
	private float nextFire;
	public Joystick movementJoystick;
	/// <summary>
	/// Velocity for controller.Move. x comes from the joystick times speed, and y takes gravity
	/// every step until the grounded branch rebuilds the vector from the joystick. Triggers and
	/// RightBound zero it.
	/// </summary>
	public static Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Joystick axis, cut to length 1 when longer, so a diagonal push of (1,1) becomes about
    /// (0.71,0.71).
    /// </summary>
    public static Vector3 movement;
    /// <summary>
    /// Holds the last joystick x read while jumpNow was false, so it keeps the pre-jump value
    /// during a jump.
    /// </summary>
    public static float movementX = 0f;
	/// <summary>
	/// Mark which of the three CheckCollision rays hit. The two offset rays are handled only when
	/// the rays checked before them did not hit.
	/// </summary>
	private bool hit1 = false;
	private bool hit2 = false;
	private bool hit3 = false;
	
	/// <summary>
	/// FixedUpdate reads jumpNow to switch the hero animation to jump. That happens only while
	/// jumping is false, and CheckCollision sets jumping whenever an enemy is 1 to 4 units ahead.
	/// </summary>
	public static bool jumpNow = false;
	public static bool jumping = false;
	
	public Texture labelImg;
	/// <summary>
	/// While true, OnGUI draws labelImg centred on the pointer. Update sets it when a target is
	/// picked and clears it when a throw is launched.
	/// </summary>
	public static bool showTarget = false;
	string objectHit = "";
	
	public float explosionLife = 5f;
	public float hitLife = 5f;
	public GameObject hitExplosion;
	public GameObject coinPrefab;
	public float coinParticleLife = 5f;
	public GameObject coinParticle;
	public GUITexture pointPrefab;
	
	/// <summary>
	/// Counts grounded FixedUpdate steps of the opening auto-walk. Each level ends the walk at its
	/// own count, and both Awake and Start set it back to 0.
	/// </summary>
	public int startCounter = 0;
	/// <summary>
	/// Start sets this true and the opening walk runs until the count for the current level is
	/// reached. While it is true the joystick branch is skipped.
	/// </summary>
	public static bool heroStart = false;
	
	public static int enemyKilled = 0;
	
	/// <summary>
	/// Enables joystick movement in FixedUpdate. It is on from Start in levels 4 and 5, set at the
	/// end of the walk in levels 4, 5, 9 and 11, and cleared by the second and third triggers and
	/// by RightBound.
	/// </summary>
	public static bool playerMoveForward = false;
	
	public GameObject secondStop;
	public GameObject ThirdStop;
	
	public GUITexture ouchTexture;
	public GUITexture level1GUI;
	
	/// <summary>
	/// True for the 1.5 seconds after Start shows level1GUI. While it is set, FixedUpdate applies
	/// no movement or gravity and leaves the rotation alone.
	/// </summary>
	private bool pausePressed = false;

	public GUITexture attack;
	public GUITexture paper;
	
	public GameObject leftBound;
	
	/// <summary>
	/// Let the points texture and coin spawn only once per hero instance for "enemy" kills; the
	/// next flag does the same for "enemyP1" kills.
	/// </summary>
	private bool enemyPoint = false;
	private bool enemyP1Point = false;
	
	private float sandalTimer = 1f;
	
	private bool doubleTap = false;
	
	/// <summary>
	/// Set on each qualifying melee hit. actionTimer counts the CheckCollision calls that reach the
	/// hit code while it is set, and clears it at 500 (300 for enemyP1), so it counts frames in
	/// contact rather than seconds.
	/// </summary>
	public bool actionTime = false;
	private int actionTimer = 0;
	
	/// <summary>
	/// Set when the hero reaches a stage trigger or comes within 2 units of RightBound. Start
	/// clears it.
	/// </summary>
	public static bool hittingTriggers = false;
	
	public float bounceAmount = 10.0f;
	private bool hitBarrel = false;
	public Camera cam;
	/// <summary>
	/// Set when a throw is launched. While it is true, Update no longer picks BEnemy, REnemy or
	/// smithB targets; wallBreak is not checked against it.
	/// </summary>
	public static bool hittingEnemy = false;

	Vector3 v3Rot = new Vector3(0.0f, 1.0f, 0.0f);
	
	public GameObject lineRendererObject;
	
	/// <summary>
	/// Each AudioClip here pairs with a static ...Playing or ...Speaking flag. Setting the flag
	/// from any script makes the next Update call PlayOneShot with that clip and clear the flag, so
	/// each request plays once.
	/// </summary>
	public AudioClip oldManClip;
	public static bool oldManSpeaking = false;
	private bool isOldMan = false;
	
	public AudioClip punchClip;
	public static bool punchPlaying = false;
	
	public AudioClip ghotraClip;
	public static bool ghotraPlaying = false;
	
	public AudioClip khabsaClip;
	public static bool khabsaPlaying = false;
	
	public AudioClip pointClip;
	public static bool pointPlaying = false;
	
	public AudioClip gunClip;
	public static bool gunPlaying = false;
	
	public GameObject khabsaParticle;
	/// <summary>
	/// Works as a one-shot request: the next Update spawns khabsaParticle 0.2 units below the hero
	/// and clears the flag.
	/// </summary>
	public static bool showKhabsa = false;
	
	/// <summary>
	/// These three latches make sure each HeroAnimation throw flag launches only one projectile.
	/// Awake clears them, and the matching ...RaycastPos fields hold the target position stored
	/// while aiming.
	/// </summary>
	public static bool throwWall = false;
	Vector3 throwWallRaycastPos = Vector3.zero;
	
	public static bool throwSandal = false;
	Vector3 throwSandalRaycastPos = Vector3.zero;

	public static bool throwGun = false;
	Vector3 throwGunRaycastPos = Vector3.zero;
	
	/// <summary>
	/// Holds the screen position of the touch that last hit a tagged target in Update.
	/// </summary>
	Vector3 touchPositionShow = Vector3.zero;
	
	/// <summary>
	/// Evaluated when the component is constructed, so it takes the screen size at that moment: the
	/// lower-right quarter of the screen.
	/// </summary>
	public Rect bottomRight = new Rect(Screen.width/2, Screen.height/2, Screen.width/2, Screen.height/2);
	
	private bool attackNow = false;
	
	/// <summary>
	/// Sets level from the loaded scene (Level08a and Level09 one step on, as the cut scenes chain
	/// them), and clears throw latches and the dead flags that a previous level may have left set
	/// in the statics.
	/// </summary>
	public void Awake ()
    {
		// Reads the two digits after "Level", so "Level03" gives 3 and "Level08a" gives 8. A scene
		// name with fewer characters or with non-digits there makes Substring or int.Parse throw.
		// Any other name except Map15C leaves the previous static value.
		if (Application.loadedLevelName.StartsWith("Level")) level = int.Parse(Application.loadedLevelName.Substring(5, 2));
		else if (Application.loadedLevelName == "Map15C") level = 11;
		if(Application.loadedLevelName == "Level08a" || Application.loadedLevelName == "Level09")
		{
			level++;
		}
		// Time.time must be greater than nextFire before a target can be aimed at, so aiming
		// becomes possible only on a later frame.
		nextFire = Time.time;
		
		showKhabsa = false;
	
		throwWall = false;
		throwSandal = false;
		throwGun = false;
		
		showTarget = false;
		
		attackNow = false;
		isDead = false;
		BossAI.enemyDead = false;
		startCounter = 0;
    }

    public IEnumerator Start ()
    {	
		animation.SyncLayer(-1);
		animation.SyncLayer(2);
		animation.Stop ();
		animation.Play ("idle");
		
		hittingTriggers = false;
		
		heroStart = true;
		playerMoveForward = false;
		jumpNow = false;
		jumping = false;
		
		// Levels 4 and 5 allow joystick control from the very start, so their short walk-in (10
		// and 5 steps) is not the only way to move.
		if(level == 4 || level == 5)
			playerMoveForward = true;
		
		// Shows level1GUI and blocks movement for 1.5 seconds. The resets after the wait overwrite
		// anything other scripts set during that time.
		Instantiate(level1GUI);
		pausePressed = true;
		yield return new WaitForSeconds (1.5f);
		
		pausePressed = false;

		enemyKilled = 0;
		
		HeroAnimation.heroAnimationName = "idle";
		enemyPoint = false;
		enemyP1Point = false;
		facingAngle = 0;
		
		hittingEnemy = false;
		
		oldManSpeaking = false;
		isOldMan = false;
		
		punchPlaying = false;
		ghotraPlaying = false;
		khabsaPlaying = false;
		pointPlaying = false;
		
		startCounter = 0;
	}

    public void Update ()
    {
		// Consumes the particle request first, so a request made in any earlier frame is served
		// exactly once.
		if(showKhabsa)
		{
			showKhabsa = false;
			Instantiate(khabsaParticle, transform.position + new Vector3(0f, -0.2f, 0f), Quaternion.identity);
		}
		
		if(oldManSpeaking)
		{
			audio.clip = oldManClip;
        	audio.PlayOneShot(oldManClip);
			oldManSpeaking = false;
		}
		
		if(punchPlaying)
		{
			audio.clip = punchClip;
        	audio.PlayOneShot(punchClip);
			punchPlaying = false;
		}
		
		if(ghotraPlaying)
		{
			audio.clip = ghotraClip;
        	audio.PlayOneShot(ghotraClip);
			ghotraPlaying = false;
		}
		
		if(khabsaPlaying)
		{
			audio.clip = khabsaClip;
        	audio.PlayOneShot(khabsaClip);
			khabsaPlaying = false;
		}
		
		if(pointPlaying)
		{
			audio.clip = pointClip;
        	audio.PlayOneShot(pointClip);
			pointPlaying = false;
		}
		
		if(gunPlaying)
		{
			audio.clip = gunClip;
        	audio.PlayOneShot(gunClip);
			gunPlaying = false;
		}
		
		// Ends up as the ray of the touch that hit a tagged target, or of the last touch if none
		// did. With no touches it stays a default Ray, and the aiming Raycast further down uses it
		// in either case.
		Ray ray = new Ray();
		RaycastHit hit = new RaycastHit();
		
		// Stops at the first touch whose ray hits BEnemy, REnemy, wallBreak or smithB within 500
		// units, so later touches cannot replace the chosen ray.
		foreach(Touch touchedObject in Input.touches) {
    			ray = Camera.main.ScreenPointToRay(new Vector2(touchedObject.position.x, touchedObject.position.y));
    			if (Physics.Raycast(ray, out hit, 500)) {
        				if(hit.transform.tag == "BEnemy" || hit.transform.tag == "REnemy" || hit.transform.tag == "wallBreak" || hit.transform.tag == "smithB") {
           					touchPositionShow = touchedObject.position;
            				break;
       				 }
    			}
		}
		
		// While the hero is dead, no projectile is launched and the target marker is hidden.
		if(Health.alive)
		{
			// HeroAnimation raises throwOnWall during the hand throw. The throwWall latch turns
			// that into a single fireBall2 launched from 0.1 units above and to the right of the
			// hand.
			if(HeroAnimation.throwOnWall)
			{
				if(!throwWall)
				{
					throwWall = true;
					showTarget = false;
					
					nextFire = Time.time + fireRate;
					
					GameObject instance3 = (GameObject)Instantiate(fireBall2, hand.position + new Vector3(0.1f, 0.1f, 0), Quaternion.identity);
					Physics.IgnoreCollision(instance3.collider, collider);
					
					// Vector from the spawn point to the hero. Negating it below sends the ball
					// outward from the hero's centre through the hand.
					Vector3 direction = (transform.position - (hand.position + new Vector3(0.1f, 0.1f, 0)));
					
					// The range to the stored wall target is capped at 2. For a wall 5 units away
					// the velocity is (spawn - hero) * 0.65 * 2 = (spawn - hero) * 1.3.
					float distance = Mathf.Min(Vector3.Distance(transform.position, throwWallRaycastPos), 2f);
					
					instance3.rigidbody.isKinematic = false;
					instance3.rigidbody.velocity = -direction * 0.65f * distance;
					
					hittingEnemy = true;
				}
			}
			
			// The sandal throw spawns fireBall at the stored target position and draws a line from
			// 0.4 left and 0.6 above the hand to that target with a LineRenderer instance.
			if(HeroAnimation.throwSandal)
			{
				if(!throwSandal)
				{
					throwSandal = true;
					
					showTarget = false;
					
					nextFire = Time.time + fireRate;
					
					GameObject sandalInstance = (GameObject)Instantiate(fireBall, throwSandalRaycastPos, Random.rotation);
					Physics.IgnoreCollision(sandalInstance.collider, collider);
					// The velocity is the target's world position times 10, turned through the
					// hero's rotation.
					sandalInstance.rigidbody.velocity = transform.TransformDirection(throwSandalRaycastPos * 10);
					
					hittingEnemy = true;
					
					GameObject lineRendererInstance = (GameObject)Instantiate(lineRendererObject, hand.position + new Vector3(-0.4f, 0.6f, 0), Quaternion.identity);
         			LineRenderer lr = lineRendererInstance.GetComponent<LineRenderer>();
         			lr.SetPosition(0, hand.position + new Vector3(-0.4f, 0.6f, 0));
         			lr.SetPosition(1, throwSandalRaycastPos);
				}
			}
			
			// Works like the sandal throw but spawns fireBall2 and takes one from
			// GunBulletScript.bulletCount for each shot.
			if(HeroAnimation.throwGun)
			{
				if(!throwGun)
				{
					throwGun = true;
					
					showTarget = false;
					
					nextFire = Time.time + fireRate;
					
					GunBulletScript.bulletCount--;
					
					GameObject gunInstance = (GameObject)Instantiate(fireBall2, throwGunRaycastPos, Random.rotation);
					Physics.IgnoreCollision(gunInstance.collider, collider);
					gunInstance.rigidbody.velocity = transform.TransformDirection(throwGunRaycastPos * 10);
					
					hittingEnemy = true;
					
					GameObject lineRendererInstance = (GameObject)Instantiate(lineRendererObject, hand.position + new Vector3(-0.4f, 0.6f, 0), Quaternion.identity);
         			LineRenderer lr = lineRendererInstance.GetComponent<LineRenderer>();
         			lr.SetPosition(0, hand.position + new Vector3(-0.4f, 0.6f, 0));
         			lr.SetPosition(1, throwGunRaycastPos);
				}
			}
			
			// Aiming step. A hit on a tagged target shows the marker. Once the fire delay has
			// passed, it stores the target position and starts the throw animation, and
			// HeroAnimation later raises the throw flag that the launch code above reacts to.
			if (Physics.Raycast (ray, out hit, 500)) {
				Debug.DrawLine(ray.origin, hit.point, Color.yellow);
				
				// BEnemy and REnemy are handled the same way: side sandal animation plus a
				// hand-held sandal prop spawned 3 left and 8 up from the hand and tied to it
				// through HandSandalScript.heroHand.
				if(hit.transform.tag == "BEnemy" && !hittingEnemy)
				{
					showTarget = true;
					
					if (Time.time > nextFire) {
						// Faces the hero to rotation 0 before the throw. FixedUpdate applies facingAngle
						// to the transform.
						if(facingAngle!=0) facingAngle=0;
					if(HeroAnimation.heroAnimationName != "sidesandal")
					{
						// Stored only while the animation is not already sidesandal, so the target
						// stays fixed for the whole throw.
						throwSandalRaycastPos = hit.transform.position;
						HeroAnimation.heroAnimationName = "sidesandal";
												
						GameObject instance2 = (GameObject)Instantiate(handSandal, hand.position + new Vector3(-3, 8, 0.5f), hand.rotation);
						
						HandSandalScript sandalScript = (HandSandalScript)instance2.GetComponent(typeof(HandSandalScript));
						sandalScript.heroHand = hand;
						
						attackNow = false;
					}
					float animationTime = animation["sidesandal"].time;
	       			}
				} else if(hit.transform.tag == "REnemy" && !hittingEnemy)
				{
					showTarget = true;
					
					if (Time.time > nextFire) {
						if(facingAngle!=0) facingAngle=0;
					if(HeroAnimation.heroAnimationName != "sidesandal")
					{
						throwSandalRaycastPos = hit.transform.position;
						HeroAnimation.heroAnimationName = "sidesandal";
						
						GameObject instance2 = (GameObject)Instantiate(handSandal, hand.position + new Vector3(-3, 8, 0.5f), hand.rotation);
						
						HandSandalScript sandalScript = (HandSandalScript)instance2.GetComponent(typeof(HandSandalScript));
						sandalScript.heroHand = hand;
						
						attackNow = false;
					}
					float animationTime = animation["sidesandal"].time;
	       			}
				} else if(hit.transform.tag == "wallBreak")
				{
					// wallBreak does not wait for hittingEnemy to clear, and it uses handSandal2
					// and the handthrow animation.
					showTarget = true;
					
					MonoBehaviour.print("hit brnemy");
					
					if (Time.time > nextFire) {
						if(facingAngle!=0) facingAngle=0;
					if(HeroAnimation.heroAnimationName != "handthrow")
					{
						throwWallRaycastPos = hit.transform.position;
						HeroAnimation.heroAnimationName = "handthrow";
						
						GameObject instance2 = (GameObject)Instantiate(handSandal2, hand.position + new Vector3(-3, 8, 0.5f), hand.rotation);
						
						
						HandSandalScript sandalScript = (HandSandalScript)instance2.GetComponent(typeof(HandSandalScript));
						sandalScript.heroHand = hand;
					}
	       			}
				} else if(hit.transform.tag == "smithB" && !hittingEnemy)
				{
					// smithB uses the sidegun animation and spawns no hand prop. Its stored
					// position feeds the gun launch above.
					showTarget = true;
					
					MonoBehaviour.print("hit brnemy");
					
					if (Time.time > nextFire) {
						if(facingAngle!=0) facingAngle=0;
					if(HeroAnimation.heroAnimationName != "sidegun")
					{
						throwGunRaycastPos = hit.transform.position;
						HeroAnimation.heroAnimationName = "sidegun";
						
						attackNow = false;
					}
					float animationTime = animation["sidegun"].time;
	       			}
				} else
				{
					// Another object under the ray hides the marker only when no throw is in
					// flight.
					if(!hittingEnemy)
						showTarget = false;
				}
			}
		} else
			showTarget = false;
	}

    public void FixedUpdate ()
    {
		// Pins z to a fixed depth on every physics step, keeping the hero on one plane whatever
		// the controller and collisions do.
		Vector3 fixedV3 = transform.rigidbody.transform.position;
		fixedV3.z = 4.576107f;
		transform.rigidbody.transform.position = fixedV3;
		
		// In level 1, the stop objects are destroyed once enemyKilled reaches 6 and 9.
		if(level == 1)
		{
			if(enemyKilled>=6)
			{
				Destroy(secondStop);
			}
			
			if(enemyKilled>=9)
			{
				Destroy(ThirdStop);
			}
		}
	
		// Normal control runs only while the hero is alive, not dead and not paused. Otherwise the
		// last branch lets gravity act alone.
		if(!isDead && !pausePressed && Health.alive)
		{
			// Opening auto-walk. It moves the hero right at 4 units per second, counting one step
			// per grounded FixedUpdate, until the current level's count is reached.
			if(heroStart)
			{
				if(grounded)
				{
					startCounter++;
						
					controller = (CharacterController)GetComponent(typeof(CharacterController));
					flags = controller.Move(new Vector3(4f, 0, 0)*Time.deltaTime);
		
					// This horizontal-only Move may clear grounded, but the gravity Move later in
					// the same step sets it again, so the count keeps rising while the hero stays
					// on the ground.
					grounded = (((int)flags & (int)CollisionFlags.CollidedBelow) != 0);
					
					// Level 1 ends the walk after 75 grounded steps and moves leftBound to a fixed
					// x. Levels 2 and 3 do the same with their own counts and x values.
					if((startCounter == 75) && (level == 1))
					{
						startCounter = 0;
						heroStart = false;
						Vector3 lbPos = leftBound.transform.position;
						lbPos.x = 10.69496f;
						leftBound.transform.position = lbPos;
					}
					
					if((startCounter == 28) && (level == 2))
					{
						startCounter = 0;
						heroStart = false;
						Vector3 lbPos = leftBound.transform.position;
						lbPos.x = -7.69496f;
						leftBound.transform.position = lbPos;
					}
					
					if((startCounter == 25) && (level == 3))
					{
						startCounter = 0;
						heroStart = false;
						Vector3 lbPos = leftBound.transform.position;
						lbPos.x = -6.69496f;
						leftBound.transform.position = lbPos;
					
					}
					
					if((startCounter == 10) && (level == 4))
					{
						startCounter = 0;
						heroStart = false;
						playerMoveForward = true;
					}
					
					if((startCounter == 5) && (level == 5))
					{
						startCounter = 0;
						heroStart = false;
						playerMoveForward = true;
					}
					
					if((startCounter == 25) && (level == 6))
					{
						startCounter = 0;
						heroStart = false;
					}
					
					if((startCounter == 5) && (level == 7))
					{
						startCounter = 0;
						heroStart = false;
					}
					
					if((startCounter == 3) && (level == 9))
					{
						startCounter = 0;
						heroStart = false;
						playerMoveForward = true;
					}
					
					if((startCounter == 20) && (level == 10))
					{
						startCounter = 0;
						heroStart = false;
					}
					
					if((startCounter == 5) && (level == 11))
					{
						startCounter = 0;
						heroStart = false;
						playerMoveForward = true;
					}
				}
			} else if(grounded && playerMoveForward && !pausePressed)
			{
				// Grounded joystick control. The joystick axis becomes moveDirection, and its y is
				// rebuilt here from the joystick, which clears the gravity built up while falling.
				if (movementJoystick)
					movement = movementJoystick.GetAxis ();
			
				// sqrMagnitude avoids a square root: a length over 1 is exactly a squared length
				// over 1.
				if (movement.sqrMagnitude > 1)
					movement.Normalize();
				
				if(!jumpNow)
                	movementX = movement.x;
				
				// The joystick y goes into the vertical velocity as well, so an upward push on the
				// ground gives upward speed before gravity.
				moveDirection = new Vector3(movement.x, movement.y, 0);
				
				movement = new Vector3(movement.x, movement.y, 0);
				
				moveDirection *= speed;
				
				// Any touch with tapCount 2 sets doubleTap, and starting a jump clears it.
				foreach(Touch touch in Input.touches){
        				if(touch.tapCount == 2)
            				doubleTap = true;
			 	}
				
				// Jump
				if (jumpNow && !jumping && !heroStart && playerMoveForward)
				{				
					doubleTap = false;
					
					if(HeroAnimation.heroAnimationName != "jump")
						HeroAnimation.heroAnimationName = "jump";
				}
			} else if(playerMoveForward && !pausePressed)
			{
				// In the air the joystick keeps steering x while the vertical speed is kept:
				// dividing y by speed and multiplying back leaves it unchanged, for example -3 /
				// 12 * 12 = -3.
				moveDirection = new Vector3(movement.x, moveDirection.y / speed, 0);
				moveDirection *= speed;
			}
			
			// Gravity and the main Move are skipped while any of the eleven cut scenes is showing,
			// which freezes the hero in place during them.
			if(!pausePressed && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8 && !CutScene9.showCutscene9 && !CutScene10.showCutscene10 && !CutScene11.showCutscene11)
			{
				// Adds 20 * deltaTime of downward speed each step, for example 0.4 per step at a
				// deltaTime of 0.02.
				moveDirection.y -= gravity * Time.deltaTime;
				
				controller = (CharacterController)GetComponent(typeof(CharacterController));
				flags = controller.Move(moveDirection * Time.deltaTime);
		
				grounded = (((int)flags & (int)CollisionFlags.CollidedBelow) != 0);
			}
			
			// Turns the hero only when x speed is beyond 0.3 either way and the hero is not
			// jumping; between -0.3 and 0.3 the previous facing stays. The level 5 pair gives the
			// same result as the first pair.
			if(!(moveDirection.x <= 0.3f) && (level != 5) && (HeroAnimation.heroAnimationName != "jump"))
				facingAngle = 0;
			else if(!(moveDirection.x >= -0.3f) && (level != 5) && (HeroAnimation.heroAnimationName != "jump"))
				facingAngle = 180;
			else if(!(moveDirection.x <= 0.3f) && (level == 5) && (HeroAnimation.heroAnimationName != "jump"))
				facingAngle = 0;
			else if(!(moveDirection.x >= -0.3f) && (level == 5) && (HeroAnimation.heroAnimationName != "jump"))
				facingAngle = 180;
			// Applied every unpaused step, so a facing set elsewhere, such as by Update before a
			// throw, takes effect here.
			if(!pausePressed)
				transform.eulerAngles = new Vector3(0, facingAngle, 0);
		
			// Running
			if(((movement.x > 0.1f) || !(movement.x >= -0.1f)) && !pausePressed && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8 && !CutScene9.showCutscene9 && !CutScene10.showCutscene10 && !CutScene11.showCutscene11)
			{
				// Triggered when the joystick x is beyond 0.1 either way. It marks the hero as
				// running, clears heroAction and raises speed to runSpeed, so the next step moves
				// twice as fast as at the starting speed.
				animation.CrossFade ("run");
				
				if(HeroAnimation.heroAnimationName != "run")
					HeroAnimation.heroAnimationName = "run";
				HeroAnimation.heroAction = false;
				speed = runSpeed;
				jumpSpeed = speed * 1.4f;
				
				lookCounter = 0;
			}
		} else if(!pausePressed && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8 && !CutScene9.showCutscene9 && !CutScene10.showCutscene10 && !CutScene11.showCutscene11)
		{
			// Dead or paused: horizontal speed is dropped and only the vertical part is kept, so
			// gravity keeps pulling the hero down and z stays 0.
			moveDirection = (Vector3)new SmoothVector3(0, moveDirection.y, 0);
			
			moveDirection.y -= gravity * Time.deltaTime;
			moveDirection.z = 0;
		
			controller = (CharacterController)GetComponent(typeof(CharacterController));
			flags = controller.Move(moveDirection * Time.deltaTime);
		}
		
		// A new coroutine starts on every physics step. Calls that reach a WaitForSeconds keep
		// running alongside later ones, so several can be active at once.
		StartCoroutine(CheckCollision());
    }

	/// <summary>
	/// Casts up to three rays, 20 units long, along transform.right: one from the centre and one
	/// each from 0.5 units to the left and right in world x. Each named or tagged object it finds
	/// gets its own handling, and distances are measured from centre to centre.
	/// </summary>
	public IEnumerator CheckCollision ()
    {
		RaycastHit hit = new RaycastHit();
		
		Vector3 firstPosition = transform.position;
		Vector3 secondPosition = transform.position;
		
		firstPosition.x -= 0.5f;
		secondPosition.x += 0.5f;
	
		// A centre hit sets hit1 and clears the others, so the two offset rays are skipped on this
		// call.
		if(Physics.Raycast(transform.position, transform.right, out hit, 20))
		{
			hit1 = true;
			hit2 = false;
			hit3 = false;
			
			// The hero's own collider is ignored so it is never treated as an enemy.
			if(hit.transform != this.transform)
			{
				Debug.DrawLine (transform.position, hit.point, Color.red); 
			
				// Enemies named "enemy": at 1 to 4 units it raises jumping; under 1 unit, while
				// heroAction is set, it adds 120 to the hit count. A count over 100 kills the
				// enemy, so starting from 0 or from the reset value of 10, one qualifying step is
				// enough.
				if(hit.transform.gameObject.name == "enemy")
				{
					objectHit = "enemy Main " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI.enemyHitCount += 120;
							else
								StaticEnemyAI.enemyHitCount += 120;
								
							if(StaticEnemyAI.enemyHitCount > 100)
							{
								StaticEnemyAI.enemyHitCount = 10;
						
								StaticEnemyAI.enemyDead = true;
								// Waits 0.8 seconds with enemyDead set before points, coins and
								// the reset. The enemy stays in place meanwhile.
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyPoint)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyPoint = true;
								}
								
								StaticEnemyAI.enemyHit = false;
								StaticEnemyAI.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								// Subtracting (0,-10,0) lifts the enemy 10 units instead of
								// destroying it. The ray-offset branches below destroy it instead.
								hit.transform.gameObject.transform.position = hit.transform.gameObject.transform.position - new Vector3(0,-10,0);
								jumping = false;
							}
						} else
							StaticEnemyAI.enemyHit = false;
					} else
						StaticEnemyAI.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemy2")
				{
					// "enemy2" follows the same rules as "enemy" but always shows points and coins
					// and destroys the enemy.
					objectHit = "enemy2 Main " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI2.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI2.enemyHitCount += 120;
							else
								StaticEnemyAI2.enemyHitCount += 120;
								
							if(StaticEnemyAI2.enemyHitCount > 100)
							{
								StaticEnemyAI2.enemyHitCount = 10;
						
								StaticEnemyAI2.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								StaticEnemyAI2.enemyHit = false;
								StaticEnemyAI2.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							StaticEnemyAI2.enemyHit = false;
					} else
						StaticEnemyAI2.enemyHit = false;
				}  else if(hit.transform.gameObject.tag == "smith")
				{
					// Smith enemies are matched by tag and take damage within 2 units while
					// heroAction is set.
					objectHit = "smith Main" + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude < 2f && HeroAnimation.heroAction)
					{
						objectHit = objectHit + ("heroHits");
						SmithEnemyAI.enemyHit = true;
						
						// Only level 4 adds to the smith count, 100 per step in range. The count
						// must go over 300, so the fourth step kills (400). In other levels
						// enemyHit is raised but the count does not change here.
						if(level == 4)
						{
							if(HeroAnimation.heroAnimationName == "ghotra" && !actionTime)
							{
								SmithEnemyAI.enemyHitCount += 100;
								actionTime = true;
							}
							else
							{
								SmithEnemyAI.enemyHitCount += 100;
								actionTime = true;
							}
							
							if(actionTime)
							{
								actionTimer++;
								if(actionTimer == 500)
								{
									actionTimer = 0;
									actionTime = false;
								}
							}
						}
							
						if(SmithEnemyAI.enemyHitCount > 300f)
						{
							SmithEnemyAI.enemyHitCount = 0;
					
							SmithEnemyAI.enemyDead = true;
							HeroAnimation.heroAnimationName = "idle";
							SmithEnemyAI.enemyDead = false;
							SmithEnemyAI.enemyHit = false;
							Destroy(hit.transform.gameObject);
							SmithEnemyAI.enemyDead = false;
						}
					}
				} else if(hit.transform.gameObject.name == "Mummy")
				{
					// Mummy damage also counts only in level 4. The first step while actionTime is
					// clear adds 75 and every later step adds 50, so 75 + 5 * 50 = 325 kills on
					// the sixth step.
					objectHit = "Mummy Main" + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude < 2f && HeroAnimation.heroAction)
					{
						objectHit = objectHit + ("heroHits");
						MummyScript.enemyHit = true;
						
						if(level == 4)
						{
							if(HeroAnimation.heroAnimationName == "ghotra" && !actionTime)
							{
								MummyScript.enemyHitCount += 75;
								actionTime = true;
							}
							else
							{
								MummyScript.enemyHitCount += 50;
								actionTime = true;
							}
							
							if(actionTime)
							{
								actionTimer++;
								if(actionTimer == 500)
								{
									actionTimer = 0;
									actionTime = false;
								}
							}
						}
							
						if(MummyScript.enemyHitCount > 300f)
						{
							MummyScript.enemyHitCount = 0;
					
							MummyScript.enemyDead = true;
							HeroAnimation.heroAnimationName = "idle";
							MummyScript.enemyDead = false;
							MummyScript.enemyHit = false;
							Destroy(hit.transform.gameObject);
							MummyScript.enemyDead = false;
						}
					}
				} else if(hit.transform.gameObject.name == "Boss")
				{
					// Boss damage in level 4 adds 0.5 to the hit count and takes 0.5 from
					// BossHealth per step within 2 units. It needs 201 steps to pass 100.
					objectHit = "Boss Main" + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude < 2f && HeroAnimation.heroAction)
					{
						objectHit = objectHit + ("heroHits");
						BossAI.enemyHit = true;
						
						if(level == 4)
						{
							if(HeroAnimation.heroAnimationName == "ghotra" && !actionTime)
							{
								BossAI.enemyHitCount += 0.5f;
								BossHealth.bossHealthCount -= 0.5f;
								
								actionTime = true;
							}
							else
							{
								BossAI.enemyHitCount += 0.5f;
								BossHealth.bossHealthCount -= 0.5f;
								
								actionTime = true;
							}
							
							if(actionTime)
							{
								actionTimer++;
								if(actionTimer == 500)
								{
									actionTimer = 0;
									actionTime = false;
								}
							}
						}
							
						if(BossAI.enemyHitCount > 100f)
						{
							BossAI.enemyHitCount = 0;
					
							// Plays the death animation, shifts the boss by (3,0,5), requests the
							// ghotra sound, and after 3 seconds raises cut scene 4.
							hit.transform.gameObject.animation.CrossFade("death");
							hit.transform.gameObject.transform.position = hit.transform.gameObject.transform.position + new Vector3(3,0,5);
							BossAI.enemyDead = true;
							
							ghotraPlaying = true;
							yield return new WaitForSeconds (3f);
							
							CutScene4.showCutscene4 = true;
						}
					}
				} else if(hit.transform.gameObject.name == "Father")
				{
					// Father damage applies in every level at 0.25 per step within 2 units, so 401
					// steps pass 100. Two seconds after the death animation it raises cut scene
					// 11.
					objectHit = "Father Main" + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude < 2f && HeroAnimation.heroAction)
					{
						objectHit = objectHit + ("heroHits");
						FatherAI.enemyHit = true;
						
						if(HeroAnimation.heroAnimationName == "ghotra" && !actionTime)
						{
							FatherAI.enemyHitCount += 0.25f;
							FatherHealth.bossHealthCount -= 0.25f;
								
							actionTime = true;
						}
						else
						{
							FatherAI.enemyHitCount += 0.25f;
							FatherHealth.bossHealthCount -= 0.25f;
							
							actionTime = true;
						}
							
						if(actionTime)
						{
							actionTimer++;
							if(actionTimer == 500)
							{
								actionTimer = 0;
								actionTime = false;
							}
						}
							
						if(FatherAI.enemyHitCount > 100f)
						{
							FatherAI.enemyHitCount = 0;
					
							hit.transform.gameObject.animation.CrossFade("death");
							hit.transform.gameObject.transform.position = hit.transform.gameObject.transform.position + new Vector3(3,0,5);
							FatherAI.enemyDead = true;
							
							yield return new WaitForSeconds (2f);
							
							CutScene11.showCutscene11 = true;
						}
					}
				} else if(hit.transform.gameObject.name == "enemyP1")
				{
					// enemyP1 damage depends on the level. Above level 2 it adds 2 per step, so
					// the 51st step (102) kills. At level 2 or below it adds 120, so one step
					// kills.
					objectHit = "enemyP1 Main " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(level > 2)
							{
								if(HeroAnimation.heroAnimationName == "ghotra" && !actionTime)
								{
									EnemyPatrolScript.enemyHitCount += 2;
									actionTime = true;
								}
								else
								{
									EnemyPatrolScript.enemyHitCount += 2;
									actionTime = true;
								}
									
								if(actionTime)
								{
									actionTimer++;
									if(actionTimer == 300)
									{
										actionTimer = 0;
										actionTime = false;
									}
								}
							} else
							{
								if(HeroAnimation.heroAnimationName == "ghotra")
									EnemyPatrolScript.enemyHitCount += 120;
								else
									EnemyPatrolScript.enemyHitCount += 120;
							}
								
							// This centre-ray enemyP1 kill resets the count to 0 and moves the
							// enemy 10 units down, where the other enemy kills reset to 10.
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 0;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyP1Point)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyP1Point = true;
								}
								
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								hit.transform.gameObject.transform.position = hit.transform.gameObject.transform.position - new Vector3(0,10,0);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else if((hit.transform.position - transform.position).magnitude > 5 && (hit.transform.position - transform.position).magnitude < 15)
					{
						// When enemyP1 is 5 to 15 units away, the mouse position aims instead. A
						// mouse ray on an enemyP2 object fires a sandal from its position once the
						// fire delay has passed.
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RaycastHit mouseHit = new RaycastHit();
						 
						if(Health.alive)
						if (Physics.Raycast (ray, out mouseHit, 100)) {
							Debug.DrawLine(ray.origin, mouseHit.point, Color.yellow);
							
							if(mouseHit.transform.tag == "enemyP2")
							{
								showTarget = true;
								
								MonoBehaviour.print("hit bEnemy");
								
								if (Time.time > nextFire) {
									if(HeroAnimation.heroAnimationName != "sidesandal")
									{
										HeroAnimation.heroAnimationName = "sidesandal";
												
										GameObject instance2 = (GameObject)Instantiate(handSandal, hand.position, hand.rotation);
										
										HandSandalScript sandalScript = (HandSandalScript)instance2.GetComponent(typeof(HandSandalScript));
										sandalScript.heroHand = hand;
									}
									HeroAnimation.heroAction = true;
									
						 			showTarget = false;
									
									nextFire = Time.time + fireRate;
									
									GameObject instance = (GameObject)Instantiate(fireBall, mouseHit.transform.position, Random.rotation);
				        			Physics.IgnoreCollision(instance.collider, collider);
				           			// Launches along the hero's local forward at speed 10 and
				           			// starts a new fire delay from now.
				           			instance.rigidbody.velocity = transform.TransformDirection(Vector3.forward * 10);
				       			}
					  		}
						} else
							showTarget = false;
						
					} else
					{
						EnemyPatrolScript.enemyHit = false;
					}
				} else if(hit.transform.gameObject.name == "enemyP2")
				{
					// enemyP2 matches enemy2, but it updates EnemyPatrolScript and destroys the
					// enemy.
					objectHit = "enemyP2 Main " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								EnemyPatrolScript.enemyHitCount += 120;
							else
								EnemyPatrolScript.enemyHitCount += 120;
								
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 10;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else
						EnemyPatrolScript.enemyHit = false;
				} else if(hit.transform.gameObject.tag == "barrier")
				{
					// Any object tagged barrier that a ray hits is destroyed, at any distance up
					// to 20.
					Destroy(hit.transform.gameObject);
				} else if(hit.transform.gameObject.name == "RightBound")
				{
					// Within 8 units of RightBound the one-off voice request is made, except in
					// levels 4, 5, 10 and 11. isOldMan stops repeats until Start resets it.
					if((hit.transform.position - transform.position).magnitude < 8 && level != 10 && level != 11 && level != 4 && level != 5 && !isOldMan)
					{
						oldManSpeaking = true;
						isOldMan = true;
					}
					// Within 2 units the hero is stopped. Forward control, jump state, movement
					// and every on-screen button's touchIndex are reset, and two seconds later the
					// current level's cut scene flag is raised.
					if((hit.transform.position - transform.position).magnitude < 2)
					{
						hittingTriggers = true;
						
						playerMoveForward = false;
						
						jumpNow = false;
						jumping = false;
						JumpButton.touchIndex = -1;
						BatButton.touchIndex = -1;
						GunButton.touchIndex = -1;
						GhotraButton.touchIndex = -1;
						KickButton.touchIndex = -1;
						PunchButton.touchIndex = -1;
						movement.x = 0;
						moveDirection = Vector3.zero;
						
						HeroAnimation.heroAnimationName = "idle";
					
						yield return new WaitForSeconds (2);
						
						MonoBehaviour.print("hitting right bound!!!!!!!!!!!!!!");
						// Levels 4, 9 and 11 raise no cut scene here; their level ends come from
						// other branches.
						if(level == 1)
							CutScene1.showCutscene1 = true;
						else if(level == 2)
							CutScene2.showCutscene2 = true;
						else if(level == 3)
							CutScene3.showCutscene3 = true;
						else if(level == 5)
							CutScene5.showCutscene5 = true;
						else if(level == 6)
							CutScene6.showCutscene6 = true;
						else if(level == 7)
							CutScene7.showCutscene7 = true;
						else if(level == 8)
							CutScene8.showCutscene8 = true;
						else if(level == 10)
							CutScene10.showCutscene10 = true;
					}
				}
			}
		} else
			hit1 = false;
		
		// Left-offset ray. It is used only when the centre ray missed and the right-offset ray did
		// not hit on the previous call, because hit3 is updated only further down.
		if(Physics.Raycast(firstPosition, transform.right, out hit, 20) && !hit1 && !hit3)
		{
			hit2 = true;
			
			if(hit.transform != this.transform)
			{
				Debug.DrawLine (firstPosition, hit.point, Color.green);
				
				// The offset rays handle only enemy, enemy2, enemyP1, enemyP2, barriers and
				// RightBound. Every kill here destroys the enemy, and points still show once each
				// for enemy and enemyP1.
				if(hit.transform.gameObject.name == "enemy")
				{
					objectHit = "enemy Left " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI.enemyHitCount += 120;
							else
								StaticEnemyAI.enemyHitCount += 120;
								
							if(StaticEnemyAI.enemyHitCount > 100)
							{
								StaticEnemyAI.enemyHitCount = 10;
						
								StaticEnemyAI.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyPoint)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyPoint = true;
								}
								
								StaticEnemyAI.enemyHit = false;
								StaticEnemyAI.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							StaticEnemyAI.enemyHit = false;
					} else
						StaticEnemyAI.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemy2")
				{
					objectHit = "enemy2 Left " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI2.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI2.enemyHitCount += 120;
							else
								StaticEnemyAI2.enemyHitCount += 120;
								
							if(StaticEnemyAI2.enemyHitCount > 100)
							{
								StaticEnemyAI2.enemyHitCount = 10;
						
								StaticEnemyAI2.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								StaticEnemyAI2.enemyHit = false;
								StaticEnemyAI2.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							StaticEnemyAI2.enemyHit = false;
					} else
						StaticEnemyAI2.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemyP1")
				{
					objectHit = "enemyP1 Left " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								EnemyPatrolScript.enemyHitCount += 120;
							else
								EnemyPatrolScript.enemyHitCount += 120;
								
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 10;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyP1Point)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyP1Point = true;
								}
								
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else
						EnemyPatrolScript.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemyP2")
				{
					objectHit = "enemyP2 Left " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								EnemyPatrolScript.enemyHitCount += 120;
							else
								EnemyPatrolScript.enemyHitCount += 120;
								
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 10;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else
						EnemyPatrolScript.enemyHit = false;
				} else if(hit.transform.gameObject.tag == "barrier")
				{
					Destroy(hit.transform.gameObject);
				} else if(hit.transform.gameObject.name == "RightBound")
				{
					// From the offset rays, RightBound raises the cut scene within 5 units at
					// once, without stopping the hero or waiting.
					if((hit.transform.position - transform.position).magnitude < 5)
					{
						MonoBehaviour.print("hitting right bound!!!!!!!!!!!!!!");
						if(level == 1)
							CutScene1.showCutscene1 = true;
						else if(level == 2)
							CutScene2.showCutscene2 = true;
						else if(level == 3)
							CutScene3.showCutscene3 = true;
						else if(level == 5)
							CutScene5.showCutscene5 = true;
						else if(level == 6)
							CutScene6.showCutscene6 = true;
						else if(level == 7)
							CutScene7.showCutscene7 = true;
						else if(level == 8)
							CutScene8.showCutscene8 = true;
						else if(level == 10)
							CutScene10.showCutscene10 = true;
					}
				}
			}
		} else
			hit2 = false;
		
		// Right-offset ray. It is checked only when both the centre and left rays missed on this
		// call, and it mirrors the left-ray handling.
		if(Physics.Raycast(secondPosition, transform.right, out hit, 20) && !hit1 && !hit2)
		{
			hit3 = true;
			
			if(hit.transform != this.transform)
			{
				Debug.DrawLine (secondPosition, hit.point, Color.blue);
				
				if(hit.transform.gameObject.name == "enemy")
				{
					objectHit = "enemy right " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI.enemyHitCount += 120;
							else
								StaticEnemyAI.enemyHitCount += 120;
								
							if(StaticEnemyAI.enemyHitCount > 100)
							{
								StaticEnemyAI.enemyHitCount = 10;
						
								StaticEnemyAI.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyPoint)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyPoint = true;
								}
								
								StaticEnemyAI.enemyHit = false;
								StaticEnemyAI.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							StaticEnemyAI.enemyHit = false;
					} else
						StaticEnemyAI.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemy2")
				{
					objectHit = "enemy2 right " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							StaticEnemyAI2.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								StaticEnemyAI2.enemyHitCount += 120;
							else
								StaticEnemyAI2.enemyHitCount += 120;
								
							if(StaticEnemyAI2.enemyHitCount > 100)
							{
								StaticEnemyAI2.enemyHitCount = 10;
						
								StaticEnemyAI2.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								StaticEnemyAI2.enemyHit = false;
								StaticEnemyAI2.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							StaticEnemyAI2.enemyHit = false;
					} else
						StaticEnemyAI2.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemyP1")
				{
					objectHit = "enemyP1 right " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1f)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								EnemyPatrolScript.enemyHitCount += 120;
							else
								EnemyPatrolScript.enemyHitCount += 120;
								
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 10;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								
								if(!enemyP1Point)
								{
									GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
									GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
									enemyP1Point = true;
								}
								
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else
						EnemyPatrolScript.enemyHit = false;
				} else if(hit.transform.gameObject.name == "enemyP2")
				{
					objectHit = "enemyP2 right " + (hit.transform.position - transform.position).magnitude + " heroHit: " + HeroAnimation.heroAction;
					if((hit.transform.position - transform.position).magnitude > 1f && (hit.transform.position - transform.position).magnitude < 4f)
					{
						jumping = true;
					} else if((hit.transform.position - transform.position).magnitude < 1)
					{
						if(HeroAnimation.heroAction)
						{
							objectHit = objectHit + ("heroHits");
							EnemyPatrolScript.enemyHit = true;
							
							if(HeroAnimation.heroAnimationName == "ghotra")
								EnemyPatrolScript.enemyHitCount += 120;
							else
								EnemyPatrolScript.enemyHitCount += 120;
								
							if(EnemyPatrolScript.enemyHitCount > 100)
							{
								EnemyPatrolScript.enemyHitCount = 10;
						
								EnemyPatrolScript.enemyDead = true;
								yield return new WaitForSeconds (0.8f);
								GUITexture textInstance = Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(hit.transform.position + new Vector3(0.5f,1,0)), Quaternion.identity) as GUITexture;
								GameObject coinParticleInstance = Instantiate(coinPrefab, hit.transform.position, Quaternion.identity) as GameObject;
						
								EnemyPatrolScript.enemyHit = false;
								EnemyPatrolScript.enemyDead = false;
								hit.transform.gameObject.animation.CrossFade("idle");
								
								Destroy(hit.transform.gameObject);
								jumping = false;
							}
						} else
							EnemyPatrolScript.enemyHit = false;
					} else
						EnemyPatrolScript.enemyHit = false;
				} else if(hit.transform.gameObject.tag == "barrier")
				{
					Destroy(hit.transform.gameObject);
				} else if(hit.transform.gameObject.name == "RightBound")
				{
					if((hit.transform.position - transform.position).magnitude < 5)
					{
						MonoBehaviour.print("hitting right bound!!!!!!!!!!!!!!");
						if(level == 1)
							CutScene1.showCutscene1 = true;
						else if(level == 2)
							CutScene2.showCutscene2 = true;
						else if(level == 3)
							CutScene3.showCutscene3 = true;
						else if(level == 5)
							CutScene5.showCutscene5 = true;
						else if(level == 6)
							CutScene6.showCutscene6 = true;
						else if(level == 7)
							CutScene7.showCutscene7 = true;
						else if(level == 8)
							CutScene8.showCutscene8 = true;
						else if(level == 10)
							CutScene10.showCutscene10 = true;
					}
				}
			}
		} else
			hit3 = false;
    }

    /// <summary>
    /// Bumping into enemyP1 clears the z part of the shared velocity.
    /// </summary>
    public void OnControllerColliderHit (ControllerColliderHit hit)
    {
		if(hit.gameObject.name == "enemyP1")
			moveDirection.z = 0;
	}
	
	/// <summary>
	/// Hits by objects tagged sandal, enemySideBullet or bullet spawn a hitExplosion at the hero,
	/// except while KhabsaTimerScript.isKhabsa is set. Health is not changed here.
	/// </summary>
	public void OnCollisionEnter(Collision other)
	{
       		if(other.gameObject.tag == "sandal")
       		{
				if(!KhabsaTimerScript.isKhabsa)
				{
					Instantiate(hitExplosion, transform.position, Random.rotation);
				}
		} else if(other.gameObject.tag == "enemySideBullet")
		{
			if(!KhabsaTimerScript.isKhabsa)
			{
				Instantiate(hitExplosion, transform.position, Random.rotation);
			}
		} else if(other.gameObject.tag == "bullet")
       		{
			if(!KhabsaTimerScript.isKhabsa)
			{
				Instantiate(hitExplosion, transform.position, Random.rotation);
			}
		}
	}
	
	/// <summary>
	/// Stage triggers are matched by object name and destroyed after use, so each one acts once.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
       		if(other.gameObject.name == "FirstTrigger")
       		{
			// Levels 2, 3, 6, 7 and 10 restart the kill count at each trigger.
			if(level == 2)
				enemyKilled = 0;
			if(level == 3)
				enemyKilled = 0;
			if(level == 6)
				enemyKilled = 0;
			if(level == 7)
				enemyKilled = 0;
			if(level == 10)
				enemyKilled = 0;

			// Each trigger raises its own BackgroundEnemyAI init flag and shows the attack and
			// paper GUI textures.
			BackgroundEnemyAI.initEndOne = true;
			
			Instantiate(attack);
			Instantiate(paper);
				
			Destroy(other.gameObject);
			
			hittingTriggers = true;
       		}
		if(other.gameObject.name == "SecondTrigger")
       		{
			if(level == 2)
				enemyKilled = 0;
			if(level == 3)
				enemyKilled = 0;
			if(level == 6)
				enemyKilled = 0;
			if(level == 7)
				enemyKilled = 0;
			if(level == 10)
				enemyKilled = 0;

			BackgroundEnemyAI.initEndTwo = true;
			
			// The second and third triggers also halt the hero, the same way as arriving at
			// RightBound but without a wait or cut scene.
			playerMoveForward = false;
		
			jumpNow = false;
			jumping = false;
			JumpButton.touchIndex = -1;
			BatButton.touchIndex = -1;
			GunButton.touchIndex = -1;
			GhotraButton.touchIndex = -1;
			KickButton.touchIndex = -1;
			PunchButton.touchIndex = -1;
			movement.x = 0;
			moveDirection = Vector3.zero;
						
			HeroAnimation.heroAnimationName = "idle";
			
			Instantiate(attack);
			Instantiate(paper);
				
			Destroy(other.gameObject);
			
			hittingTriggers = true;
		}
       		if(other.gameObject.name == "ThirdTrigger")
       		{
			if(level == 2)
				enemyKilled = 0;
			if(level == 3)
				enemyKilled = 0;
			if(level == 6)
				enemyKilled = 0;
			if(level == 7)
				enemyKilled = 0;
			if(level == 10)
				enemyKilled = 0;

			BackgroundEnemyAI.initEndThree = true;
			
			MonoBehaviour.print("Third trigger....");
			
			playerMoveForward = false;
		
			jumpNow = false;
			jumping = false;
			JumpButton.touchIndex = -1;
			BatButton.touchIndex = -1;
			GunButton.touchIndex = -1;
			GhotraButton.touchIndex = -1;
			KickButton.touchIndex = -1;
			PunchButton.touchIndex = -1;
			movement.x = 0;
			moveDirection = Vector3.zero;
						
			HeroAnimation.heroAnimationName = "idle";
			
			Instantiate(attack);
			Instantiate(paper);
				
			Destroy(other.gameObject);
			
			hittingTriggers = true;
		}
		if(other.gameObject.tag == "crackTrigger")
		{
			MonoBehaviour.print("Hitting crack");
			// Stepping into a crack kills the hero. Update stops aiming, and FixedUpdate falls
			// through to the gravity-only branch.
			Health.alive = false;
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
	}
	
	/// <summary>
	/// GUI coordinates have y pointing down, so the pointer y is flipped. With the mouse at
	/// (100,50), a 600-pixel-high screen and a 64x64 image, the label rect starts at (68,518).
	/// </summary>
	public void OnGUI ()
    {
		if (showTarget)
      			GUI.Label (new Rect (Input.mousePosition.x - labelImg.width / 2, Screen.height - Input.mousePosition.y - labelImg.height / 2, labelImg.width, labelImg.height), labelImg);	
    }
	
	/// <summary>
	/// Plays sidesandal once for its full length and then returns to idle. It does nothing if
	/// sidesandal is already playing.
	/// </summary>
	public IEnumerator sandalAnimation ()
    {
		if(!animation.IsPlaying("sidesandal"))
		{
			animation.Play ("sidesandal");
  			yield return new WaitForSeconds (animation["sidesandal"].length);
			animation.Play ("idle");
		}
    }
}
