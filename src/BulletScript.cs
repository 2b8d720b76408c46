/*
 * Acts as a projectile that, on collision, damages the player or advances enemy hit counts and
 * runs a kill sequence. The collision handler is a coroutine. For background and rock-thrower
 * kills it sets pointTake, waits, then drops a coin, moves the enemy away and destroys the bullet.
 * Start, also a coroutine, keeps the bullet alive while pointTake is set, because destroying the
 * object would stop the collision coroutine midway. Most outcomes are written to static flags and
 * counters on the enemy, hero and player classes.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BulletScript : MonoBehaviour
{
	/// <summary>
	/// Lifetime in seconds that Start waits before destroying the bullet, unless a kill sequence
	/// holds it longer through pointTake.
	/// </summary>
	public float seconds = 1;

	public static GameObject playerShooting;

	public GUITexture ouchTexture;

	public Texture2D aTexture;

	public Vector3 position;

	public GameObject player;

	private int count;

	private int pulse = 1;

	private int hitCount;

	public GameObject coinPrefab;

	/// <summary>
	/// Set while a kill sequence waits; Start polls it so the bullet outlives the sequence.
	/// </summary>
	private bool pointTake = false;

	/// <summary>
	/// Unity lets collision messages yield, so this runs as a coroutine. The Health and Enemy
	/// checks are independent of the rest, while the BEnemy, smithB and REnemy branches form one
	/// else chain, so at most one of those three runs.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "hero10")
		{
			// Destroy takes effect at the end of the frame, so the checks below still run for this
			// collision.
			UnityEngine.Object.Destroy(gameObject);
			BackgroundEnemyAI.enemyHit = false;
		}
		
		// Player damage is 5 below level 3, 10 on levels 7, 9 and 10, and 5 on any other level,
		// with none while KhabsaTimerScript.isKhabsa is set; level 9, for example, subtracts 10.
		if ((bool)other.gameObject.GetComponent("Health"))
		{
			if (PlayerNewScript.level < 3)
			{
				if (!KhabsaTimerScript.isKhabsa)
				{
					Health.UpOrDown(-5);
				}
			}
			else
			{
				if (PlayerNewScript.level == 7 || PlayerNewScript.level == 9 || PlayerNewScript.level == 10)
				{
					if (!KhabsaTimerScript.isKhabsa)
					{
						Health.UpOrDown(-10);
					}
				}
				else
				{
					if (!KhabsaTimerScript.isKhabsa)
					{
						Health.UpOrDown(-5);
					}
				}
			}
			
			UnityEngine.Object.Destroy(gameObject);
		}
		
		if (other.gameObject.tag == "Enemy")
		{
			// Adds to one static counter shared by every such enemy, not to the struck enemy's own
			// state.
			StaticEnemyAI.enemyHitCount += 10;
		}
		
		if (other.gameObject.tag == "BEnemy")
		{
			// The static count and flag rise on every hit, even when alreadyHit causes the kill
			// sequence below to be skipped.
			BackgroundEnemyAI.enemyHitCount += 150;
			BackgroundEnemyAI.enemyHit = true;
			
			if (other.gameObject != null)
			{
				if ((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI))) != null)
				{
					// alreadyHit makes the kill sequence run once per enemy, even if several
					// bullets strike it.
					if (!((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).alreadyHit)
					{
						((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).alreadyHit = true;
						// The marker goes at the viewport point of a spot one unit right of and
						// 1.5 units above the enemy, matching the viewport-space position a
						// GUITexture uses.
						Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(other.gameObject.transform.position + new Vector3(1, 1.5f, 0)), Quaternion.identity);
						other.gameObject.animation.CrossFade("death");
						((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).enemyDead = true;
						// Holding pointTake over the one-second wait keeps Start from destroying
						// the bullet, which would end this coroutine before the coin appears.
						pointTake = true;
						yield return new WaitForSeconds(1);
						pointTake = false;
						
						if (!(pointTake))
						{
							GameObject coin = (GameObject)Instantiate(coinPrefab, other.gameObject.transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
							((CoinScript)(coin.GetComponent(typeof(CoinScript)))).backgroundEnemy = true;
							Vector3 otherPosition = other.gameObject.transform.position;
							// Subtracting (0, -50, -50) adds 50 to y and z, so an enemy at (2, 0,
							// 10) moves to (2, 50, 60) rather than being destroyed.
							other.gameObject.transform.position = other.gameObject.transform.position - new Vector3(0, -50, -50);
							BackgroundEnemyAI.enemyHitCount = 0;
							BackgroundEnemyAI.enemyHit = false;
							HeroAnimation.heroAnimationName = "idle";
							((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).enemyDead = false;
						}
						
						HeroAnimation.heroAnimationName = "idle";
						((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).enemyDead = false;
						PlayerNewScript.showTarget = false;
						UnityEngine.Object.Destroy(gameObject);
					}
				}
			}
		}
		else
		{
			if (other.gameObject.tag == "smithB")
			{
				BackgroundEnemyAI.enemyHitCount += 150;
				BackgroundEnemyAI.enemyHit = true;
				
				if (other.gameObject != null)
				{
					if ((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI))) != null)
					{
						if (!((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).alreadyHit)
						{
							((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).alreadyHit = true;
							Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(other.gameObject.transform.position + new Vector3(1, 1.5f, 0)), Quaternion.identity);
							other.gameObject.animation.CrossFade("death");
							((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).enemyDead = true;
							pointTake = true;
							yield return new WaitForSeconds(1);
							pointTake = false;
							
							if (!(pointTake))
							{
								GameObject coin2 = (GameObject)Instantiate(coinPrefab, other.gameObject.transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
								((CoinScript)(coin2.GetComponent(typeof(CoinScript)))).backgroundEnemy = true;
								Vector3 otherPosition2 = other.gameObject.transform.position;
								other.gameObject.transform.position = other.gameObject.transform.position - new Vector3(0, -50, -50);
								BackgroundEnemyAI.enemyHitCount = 0;
								BackgroundEnemyAI.enemyHit = false;
								HeroAnimation.heroAnimationName = "idle";
							}
							
							HeroAnimation.heroAnimationName = "idle";
							((BackgroundEnemyAI)(other.gameObject.GetComponent(typeof(BackgroundEnemyAI)))).enemyDead = false;
							PlayerNewScript.showTarget = false;
							UnityEngine.Object.Destroy(gameObject);
						}
					}
				}
			}
			else
			{
				if (other.gameObject.tag == "REnemy")
				{
					if (PlayerNewScript.level != 9)
					{
						((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount = ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount + 50;
					}
					else
					{
						((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount = ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount + 50;
					}
					
					// Here the count lives on the struck RockThrowerEnemyAI instance and grows by
					// 50 per hit; only enemyHit is static.
					RockThrowerEnemyAI.enemyHit = true;
					
					// From zero, the fourth hit reaches 200 (50, 100, 150, 200) and starts the
					// kill sequence; earlier hits take the scare branch below.
					if (((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount >= 200)
					{
						if (!((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).alreadyHit)
						{
							((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).alreadyHit = true;
							Instantiate(ouchTexture, Camera.main.WorldToViewportPoint(other.gameObject.transform.position + new Vector3(1, 1.5f, 0)), Quaternion.identity);
							other.gameObject.animation.CrossFade("fear");
							((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyDead = true;
							pointTake = true;
							yield return new WaitForSeconds(1);
							pointTake = false;
							
							if (!(pointTake))
							{
								GameObject coin1 = (GameObject)Instantiate(coinPrefab, other.gameObject.transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
								((CoinScript)(coin1.GetComponent(typeof(CoinScript)))).backgroundEnemy = true;
								Vector3 otherPosition1 = other.gameObject.transform.position;
								other.gameObject.transform.position = other.gameObject.transform.position - new Vector3(0, -50, -50);
								((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount = 0;
								RockThrowerEnemyAI.enemyHit = false;
								HeroAnimation.heroAnimationName = "idle";
								// The rock thrower is destroyed after being moved; because Destroy
								// waits until frame end, the GetComponent calls just below still
								// find it.
								UnityEngine.Object.Destroy(other.gameObject);
							}
							
							HeroAnimation.heroAnimationName = "idle";
							((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyDead = false;
							PlayerNewScript.showTarget = false;
							UnityEngine.Object.Destroy(gameObject);
						}
					}
					else
					{
						// Matches multiples of 25 from 25 to 175; with 50 per hit from zero, the
						// first three hits give 50, 100 and 150, and each plays fear.
						if (((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 25 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 50 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 75 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 100 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 125 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 150 || ((RockThrowerEnemyAI)(other.gameObject.GetComponent(typeof(RockThrowerEnemyAI)))).enemyHitCount == 175)
						{
							other.gameObject.animation.CrossFade("fear");
							
							// Outside level 9 the bullet is held for half a second through
							// pointTake before the flags clear; on level 9 they clear at once.
							if (PlayerNewScript.level != 9)
							{
								pointTake = true;
								yield return new WaitForSeconds(0.5f);
								pointTake = false;
							}
							
							RockThrowerEnemyAI.enemyHit = false;
							PlayerNewScript.showTarget = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Start also runs as a coroutine. The bullet lives for seconds (default 1), and on while a hit
	/// waits (pointTake) so that the hit can end, then clears BackgroundEnemyAI.enemyHit and
	/// destroys itself.
	/// </summary>
	public virtual IEnumerator Start()
	{
		gameObject.rigidbody.isKinematic = false;
		renderer.enabled = true;
		pointTake = false;
		yield return new WaitForSeconds(seconds);
		while (pointTake)
			yield return null;
		BackgroundEnemyAI.enemyHit = false;
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Update()
	{
		// Every fifth frame the counter wraps and bullets tagged enemySideBullet are hidden; only
		// the renderer is switched off, so they can still collide.
		count++;
		
		if (count == 5)
		{
			count = 0;
			pulse++;
			
			if (gameObject.tag == "enemySideBullet")
			{
				renderer.enabled = false;
			}
		}
	}

	public virtual void OnGUI()
	{
		float magnitude = new Vector3(45, 45, 0).magnitude;
	}

	public virtual void Main()
	{
	}
}
