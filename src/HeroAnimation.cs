/*
 * Drives the hero's Animation component from static state shared with PlayerNewScript and the
 * on-screen buttons, mostly in FixedUpdate. Death is checked first, then the pause and cutscene
 * flags. After that, a priority chain gives each tick to one state: sideways running with jumps,
 * heroStart, standing jump, throws and gun shots, melee attacks, debug keys, then idle. Jumps and
 * melee attacks are timed by per-tick counters. Throws and shots raise static flags while their
 * clip time is inside a release window. Returning to idle clears the buttons' touch indices.
 */
using UnityEngine;

using System;
using Boo.Lang.Runtime;
using Random = UnityEngine.Random;

[Serializable]
public class HeroAnimation : MonoBehaviour
{
	/// <summary>
	/// Raised once an attack reaches its action tick and cleared on idle or run. It is static so
	/// other scripts can read it.
	/// </summary>
	[NonSerialized] static public bool heroAction;
	/// <summary>
	/// Current state name, written by other scripts and by this one. FixedUpdate dispatches on it.
	/// </summary>
	[NonSerialized] static public string heroAnimationName;
	/// <summary>
	/// Clip whose playback speed is reset to 1 each time the hero runs.
	/// </summary>
	private string walk = "run"; 
	private bool playerSandalHit;
	public float deathLife = 5.0f;
	public GameObject deathParticlePrefab;
	private bool deathParticle;
	public float normalSpeed = 6;
	private float speed;
	public float runSpeed = 12.0f;
	private float jumpSpeed;
	private int jumpCounter;
	private int punchCounter;
	private int ghotraCounter;
	private int kickCounter;
	/// <summary>
	/// The three ActionTime counters count ticks before heroAction is raised for ghotra, punch and
	/// kick.
	/// </summary>
	private int ghotraActionTime;
	private int punchActionTime;
	private int kickActionTime;
	private int sideSandalTime;
	private bool standingJump;
	private bool jumpAnimationNow;
	/// <summary>
	/// Selects the short 10-tick jump path while running. It is cleared when that jump ends.
	/// </summary>
	[NonSerialized] static public bool movingJump;
	private bool gunPlay;
	/// <summary>
	/// The three throw flags are true only while their clip is inside its release window.
	/// </summary>
	[NonSerialized] static public bool throwOnWall;
	[NonSerialized] static public bool throwSandal;
	[NonSerialized] static public bool throwGun;
	
	
	public HeroAnimation()
	{
		// Field initializers have already run, so with the default normalSpeed of 6, jumpSpeed is
		// 14.4.
		speed = normalSpeed;
		jumpSpeed = speed * 2.4f;
	}
	
	public virtual void Start()
	{
		playerSandalHit = false;
		
		// Every clip loops by default. The one-shot clips switch to ClampForever in their own
		// branches.
		animation.wrapMode = WrapMode.Loop;
		
		// Statics keep their values across scene loads, so each one is reset here.
		heroAction = false;
		standingJump = false;
		jumpAnimationNow = false;
		
		movingJump = false;
		
		gunPlay = false;
		
		throwOnWall = false;
		throwSandal = false;
		throwGun = false;
	}
	
	public virtual void Update()
	{
		// Whenever the state is idle, every button's touchIndex is set back to -1.
		if (heroAnimationName == "idle") 
		{
			JumpButton.touchIndex = -1;
			BatButton.touchIndex = -1;
			GunButton.touchIndex = -1;
			GhotraButton.touchIndex = -1;
			KickButton.touchIndex = -1;
			PunchButton.touchIndex = -1;
		}		
	}
	
	public virtual void FixedUpdate()
	{
		// Death takes priority over everything else. deathParticle makes the particle spawn only
		// once per death.
		if(!Health.alive)		
		{					
			if(!deathParticle)
			{
				Instantiate(deathParticlePrefab, transform.position, Random.rotation);
				deathParticle = true;
			}
			
			// ClampForever holds the last frame of the death clip instead of looping it.
			animation.wrapMode = WrapMode.ClampForever;
			animation.CrossFade("death");
		}
		else if(!PauseScript.paused && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8)
		{		
			// Reaching here means alive, not paused and not in a cutscene. Clearing the flag lets
			// a later death spawn the particle again.
			deathParticle = false;
			
			// Right-movement is tested before heroStart, while left-movement is tested after it.
			// Movement must exceed 0.2 in either direction.
			if(PlayerNewScript.movement.x > 0.2f && PlayerNewScript.playerMoveForward) //move sideways
			{
				animation[walk].speed = 1;	
				animation.CrossFade("run");
				heroAnimationName = "run";
				heroAction = false;
								
				// A jump while running is allowed on any level except 4.
				if (PlayerNewScript.jumpNow && PlayerNewScript.level != 4)
			   	{ 
					if(!movingJump)
			    	animation.CrossFade("jump");
			   	
					PlayerNewScript.jumping = true;
					
					// jumpCounter counts FixedUpdate ticks of the current jump and is incremented
					// before any checks.
					jumpCounter++;
					
					// Moving jump: on ticks 1–9 it rises once per tick, and tick 10 ends it.
					// Example: level 3 rises 9 × 0.3 = 2.7 units, level 5 rises 9 × 0.5 = 4.5.
					if(movingJump)
					{
						if(jumpCounter >=0 && jumpCounter < 10)
						{
							// Enabling, sampling and disabling the run state pins the pose at half
							// the run cycle without letting it advance.
							animation["run"].enabled = true; 
	   						animation["run"].weight = 1.0f;
        					animation["run"].normalizedTime = 0.5f;
	   						animation.Sample();
	   						animation["run"].enabled = false; 
							
							if(PlayerNewScript.level == 5)
								transform.position += new Vector3(0,0.5f,0);
							
							else if(PlayerNewScript.level == 3)
								transform.position += new Vector3(0,0.3f,0);
							
							else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
								transform.position += new Vector3(0,0.4f,0);
							
							else
								transform.position += new Vector3(0,0.5f,0);
						}
						
						
						if (jumpCounter == 10)
				        {
				            	jumpCounter = 0;
				            	heroAnimationName = "run";
								PlayerNewScript.jumpNow = false;
								PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
								animation.Play();
								animation.CrossFade("run");	
				            	jumpAnimationNow = false;
							movingJump = false;
							// The return ends this tick early. The jump touch was already cleared
							// just above.
							return;
				        }
					}
						
					else if(!movingJump)
					{
						// Non-moving jump: ticks 1–9 only play the jump clip, ticks 10–19 rise,
						// and tick 20 ends in idle with horizontal movement zeroed. Example: the
						// default 0.5 × 10 ticks = 5 units. Within this level-5 path the height
						// chain always picks 0.5.
						if(PlayerNewScript.level == 5)
						{
							if(jumpCounter >=10 && jumpCounter <20)
							{							
								if(PlayerNewScript.level == 5)
									transform.position += new Vector3(0,0.5f,0);
								
								else if(PlayerNewScript.level == 3)
									transform.position += new Vector3(0,0.3f,0);
								
								else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
									transform.position += new Vector3(0,0.4f,0);
								
								else
									transform.position += new Vector3(0,0.5f,0);
							}
				
				
				
				        	if (jumpCounter == 20)
				        	{
				            	jumpCounter = 0;
								heroAnimationName = "idle";
								PlayerNewScript.jumpNow = false;
								PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
								animation.Play();
								animation.CrossFade("idle");
								PlayerNewScript.movement.x = 0;
				            	jumpAnimationNow = false;
				        	}
						}
						
						else
						{
							if(jumpCounter >=10 && jumpCounter <20)
							{							
								if(PlayerNewScript.level == 5)
									transform.position += new Vector3(0,0.5f,0);
								
								else if(PlayerNewScript.level == 3)
									transform.position += new Vector3(0,0.3f,0);
								
								else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
									transform.position += new Vector3(0,0.4f,0);
								
								else
									transform.position += new Vector3(0,0.5f,0);
							}
				
				
				
				        	// Unlike the level-5 path, this end does not clear JumpButton here.
				        	// The reset after the jump block still does it.
				        	if (jumpCounter == 20)
				        	{
				            	jumpCounter = 0;
				            	heroAnimationName = "idle";
								PlayerNewScript.jumpNow = false;
								PlayerNewScript.jumping = false;
								animation.Play();
				            	animation.CrossFade("idle");
								PlayerNewScript.movement.x = 0;
				            	jumpAnimationNow = false;
				        	}
						}
					}
			    }
				
				// Runs every tick of this branch, so a jump touch is consumed rather than held.
				JumpButton.touchIndex = -1;
				
			}		
			
			
			else if (PlayerNewScript.heroStart)
			{
				// Plays run with no jump handling and no counters.
				animation.CrossFade("run");
				heroAnimationName = "run";
				heroAction = false;
			}
			
			else if(PlayerNewScript.movement.x < -0.2f && PlayerNewScript.playerMoveForward) //move -x sideways
			{
				animation[walk].speed = 1;	
				animation.CrossFade("run");
				heroAnimationName = "run";
				
				if (PlayerNewScript.jumpNow  && PlayerNewScript.level != 4)
			   	{ 
					
					if(!movingJump)
						animation.CrossFade("jump");

					PlayerNewScript.jumping = true;
					
					jumpCounter++;	
					
					
					if(movingJump)
					{
						if(jumpCounter >=0 && jumpCounter < 10)
						{
							animation["run"].enabled = true; 
	   						animation["run"].weight = 1.0f;
        					animation["run"].normalizedTime = 0.5f;
	   						animation.Sample();
	   						animation["run"].enabled = false; 
							
							if(PlayerNewScript.level == 5)
								transform.position += new Vector3(0,0.5f,0);
							
							else if(PlayerNewScript.level == 3)
								transform.position += new Vector3(0,0.3f,0);
							
							else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
								transform.position += new Vector3(0,0.4f,0);
							
							else
								transform.position += new Vector3(0,0.5f,0);
							
						}
						
						
						if (jumpCounter == 10)
				        {
				            	jumpCounter = 0;
				            	heroAnimationName = "run";
								PlayerNewScript.jumpNow = false;
								PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
								animation.Play();
								animation.CrossFade("run");	
				            	jumpAnimationNow = false;
							movingJump = false;
							return;
				        }
					}
					
					else if(!movingJump)
					{
							if(jumpCounter >=10 && jumpCounter <20)
							{
								if(PlayerNewScript.level == 5)
									transform.position += new Vector3(0,0.5f,0);
								
								else if(PlayerNewScript.level == 3)
									transform.position += new Vector3(0,0.3f,0);
								
								else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
									transform.position += new Vector3(0,0.4f,0);
								
								else
									transform.position += new Vector3(0,0.5f,0);
							}
							
				
				        	if (jumpCounter == 20)
				        	{
				            jumpCounter = 0;
				            heroAnimationName = "idle";
							PlayerNewScript.jumpNow = false;
							PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
							animation.Play();
							animation.CrossFade("idle");
							PlayerNewScript.movement.x = 0;
				            jumpAnimationNow = false;
				        }
					}
			   	}
				
				JumpButton.touchIndex = -1;
			}
			
			else if(heroAnimationName == "jump" && !movingJump) //jump while standing
			{							
				animation.CrossFade("jump");
				PlayerNewScript.jumping = true;
				
				jumpCounter++;				
				
				
				if(!movingJump)
				{
					if(PlayerNewScript.level == 5)
					{
						// While airborne in the window, it drifts 0.9 toward the facing direction.
						// Angles other than 0 or 180 leave movement unchanged.
						if(jumpCounter >=10 && jumpCounter <= 20 && PlayerNewScript.level != 4 && !PlayerNewScript.grounded)
						{
							if (PlayerNewScript.facingAngle == 0)
								PlayerNewScript.movement.x = 0.9f;
							else if (PlayerNewScript.facingAngle == 180)
								PlayerNewScript.movement.x = -0.9f;
						}
						
						
						// Level 4 never rises, but the jump still ends at tick 20.
						if(jumpCounter >=10 && jumpCounter <= 20 && PlayerNewScript.level != 4)
						{
							if(PlayerNewScript.level == 5)
								transform.position += new Vector3(0,0.5f,0);
							
							else if(PlayerNewScript.level == 3)
								transform.position += new Vector3(0,0.3f,0);
							
							else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
								transform.position += new Vector3(0,0.4f,0);
							
							else
								transform.position += new Vector3(0,0.5f,0);
						}
						
				
				
				        if (jumpCounter == 20)
				        {
				            jumpCounter = 0;
				            heroAnimationName = "idle";
							animation.CrossFade("idle");
							PlayerNewScript.jumpNow = false;
							PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
							PlayerNewScript.movement.x = 0;
							movingJump = false;
							standingJump = false;
				        }
					}
					
					else
					{
						if(jumpCounter >=10 && jumpCounter <= 20 && PlayerNewScript.level != 4 && !PlayerNewScript.grounded)
						{
							if (PlayerNewScript.facingAngle == 0)
								PlayerNewScript.movement.x = 0.9f;
							else if (PlayerNewScript.facingAngle == 180)
								PlayerNewScript.movement.x = -0.9f;
						}
						
						
						if(jumpCounter >=10 && jumpCounter <= 20 && PlayerNewScript.level != 4)
						{
							if(PlayerNewScript.level == 3)
								transform.position += new Vector3(0,0.3f,0);
							
							else if(PlayerNewScript.level == 7 || PlayerNewScript.level == 10 || PlayerNewScript.level == 6)
								transform.position += new Vector3(0,0.4f,0);
							
							else
								transform.position += new Vector3(0,0.5f,0);
						}
						
				
				
				        if (jumpCounter == 20)
				        {
				            jumpCounter = 0;
				            heroAnimationName = "idle";
							animation.CrossFade("idle");
							PlayerNewScript.jumpNow = false;
							PlayerNewScript.jumping = false;
								JumpButton.touchIndex = -1;
							PlayerNewScript.movement.x = 0;
							movingJump = false;
							standingJump = false;
				        }
					}
				}
			}						
			
			
			else if(heroAnimationName == "sidesandal") //side sandal normal
			{
				// ClampForever holds the last frame instead of looping, so the clip's time can
				// pass 0.9 and end the throw.
				animation["sidesandal"].wrapMode = WrapMode.ClampForever;
				animation.CrossFade("sidesandal");
				
				// The sandal is released while the clip time is between 0.2 and 0.9 seconds.
				if(animation["sidesandal"].time > 0.2f && animation["sidesandal"].time < 0.9f)
				throwSandal = true;
				else
				throwSandal = false;
				
				
				// Past 0.9 seconds, the wrap mode is restored and the player's hit and throw flags
				// are cleared.
				if(animation["sidesandal"].time > 0.9f)
				{
					animation["sidesandal"].wrapMode = WrapMode.Default;
					heroAnimationName = "idle";
					animation.CrossFade("idle");
					
					PlayerNewScript.hittingEnemy = false;
					PlayerNewScript.throwSandal = false;
				}
			}
			
			else if(heroAnimationName == "sidegun") //side gun
			{
				animation["sidegun"].wrapMode = WrapMode.ClampForever;
				animation.CrossFade("sidegun");
				
				// gunPlay makes gunPlaying get set once per shot. It is cleared at the end of the
				// shot and in idle.
				if(!gunPlay)
				{
					PlayerNewScript.gunPlaying = true;
					gunPlay = true;
				}
				
				if(animation["sidegun"].time > 0.2f && animation["sidegun"].time < 0.9f)
					throwGun = true;
				else
					throwGun = false;
				
				
				if(animation["sidegun"].time > 0.9f)
				{
					animation["sidegun"].wrapMode = WrapMode.Default;
					heroAnimationName = "idle";
					animation.CrossFade("idle");
					
					PlayerNewScript.hittingEnemy = false;
					gunPlay = false;
					PlayerNewScript.throwGun = false;
				}
			}
			
			else if(heroAnimationName == "handthrow") //throwOnWall
			{
				animation["handthrow"].wrapMode = WrapMode.ClampForever;
				animation.CrossFade("handthrow");
				
				// This window uses normalizedTime (60–80% of the clip length), while the end test
				// below uses seconds.
				if(animation["handthrow"].normalizedTime > 0.6f && animation["handthrow"].normalizedTime < 0.8f)
					throwOnWall = true;
				else
					throwOnWall = false;
				
				
				if(animation["handthrow"].time > 0.9f)
				{
					animation["handthrow"].wrapMode = WrapMode.Default;
					heroAnimationName = "idle";
					animation.CrossFade("idle");
					
					PlayerNewScript.hittingEnemy = false;
					PlayerNewScript.throwWall = false;
				}
			}
			
			
			else if(heroAnimationName == "frontgun") //front gun
			{
				// Play switches instantly with no crossfade. The state returns to idle after 0.6
				// seconds without restoring the wrap mode.
				animation["frontgun"].wrapMode = WrapMode.ClampForever;
				animation.Play("frontgun");
				
				if(animation["frontgun"].time > 0.6f)
					heroAnimationName = "idle";
			}
			
			
			else if(heroAnimationName == "kick")
			{
				animation.Play("kick");
				// Example: entering with heroAction false, kickActionTime reaches 6 on tick 6 and
				// raises heroAction, and tick 12 returns to idle. If the state changes early, the
				// counters keep their values.
				kickCounter++;
				
				if(!heroAction)
					kickActionTime++;

				
				if(kickActionTime == 6 && !heroAction)
				{	
					kickActionTime = 0;
					heroAction = true;
				}
				
				if(kickCounter == 12)
				{
					kickCounter = 0;
					heroAnimationName = "idle";	
				}
			}
			
				
			else if(Input.GetKeyDown(KeyCode.N))
			{
				animation.CrossFade("kick");
				heroAction = true;
			}
			
			
			
			else if(heroAnimationName == "punch")
			{
				animation.Play("punch");
				// Same scheme as kick: heroAction rises after 8 ticks and the punch ends at tick
				// 17.
				punchCounter++;
				
				if(!heroAction)
					punchActionTime++;
				
				if(punchActionTime == 8 && !heroAction)
				{	
					punchActionTime = 0;
					heroAction = true;
				}
				
				if(punchCounter == 17)
				{
					punchCounter = 0;
					heroAnimationName = "idle";	
					
				}
			}
			
				
			else if(Input.GetKeyDown(KeyCode.O))
			{
				animation.CrossFade("punch");
				heroAction = true;
			}
			
			
			else if(heroAnimationName == "ghotra")
			{
				// The clip plays at double speed on levels 4 and 11.
				if(PlayerNewScript.level == 4 || PlayerNewScript.level == 11)
					animation["ghotra"].speed = 2;
				else 
					animation["ghotra"].speed = 1;
				
				animation.Play("ghotra");
				
				// Ghotra ends at tick 15, or earlier if the clip time equals exactly 1. heroAction
				// rises after 10 ticks.
				if(animation["ghotra"].time == 1)
					heroAnimationName = "idle";
				
				ghotraCounter++;
				
				if(!heroAction)
					ghotraActionTime++;
				
				if(ghotraActionTime == 10 && !heroAction)
				{	
					ghotraActionTime = 0;
					heroAction = true;
				}
				
				if(ghotraCounter == 15)
				{
					ghotraCounter = 0;
					heroAnimationName = "idle";	
				}
			}
			
				
			else if(Input.GetKeyDown(KeyCode.G))
			{
				animation.CrossFade("ghotra");
				heroAction = true;
			}
			
			
			else if(Input.GetKeyDown(KeyCode.F))
				animation.CrossFade("death");
			
			
			else if(Input.GetKeyDown(KeyCode.L))
				animation.CrossFade("hit");
			
			
			else if(Input.GetKeyDown(KeyCode.H))
				animation.CrossFade("safety");
			
			
			else if(!Input.anyKey)
			{
				// Any unmatched state, idle included, lands here whenever no key or mouse button
				// is held. So the idle branch below runs only while a key is held.
				animation.CrossFade("idle");
				heroAction = false;
			}
			
			
			else if(heroAnimationName == "idle")
			{
				animation.CrossFade("idle");
				heroAction = false;
				JumpButton.touchIndex = -1;
				BatButton.touchIndex = -1;
				GunButton.touchIndex = -1;
				GhotraButton.touchIndex = -1;
				KickButton.touchIndex = -1;
				PunchButton.touchIndex = -1;
				PlayerNewScript.hittingEnemy = false;
				
				// Horizontal movement is stopped only on the ground, so a fall keeps its sideways
				// motion.
				if(PlayerNewScript.grounded)
					PlayerNewScript.movement.x = 0;
				
				jumpCounter = 0;
				
				gunPlay = false;
			}
		}
		else
		{
			// While paused or in a cutscene, the hero is forced to idle every tick.
			heroAnimationName = "idle";
			animation.CrossFade("idle");
		}
	}
}
