/*
 * Every fallingCoins seconds of fixed updates, creates the Coin object at a random point in a
 * square of half-width rangeSpawnFromCentre around the spawner, at the spawner's height, and
 * counts it in coinCounter.
 */
using UnityEngine;

public class CoinSpawnerScript : MonoBehaviour
{
	public int rangeSpawnFromCentre = 0;
	
	public float updateCounter = 0;
	
	public float fallingCoins = 0;
	
	public int coinsInArea = 0;
	
	public int coinCounter = 0;
	
	public Transform prefabCoin;
	
	public GameObject Coins;

	public GameObject Coin;
	
	public int force = 0;
	
	public virtual void FixedUpdate ()
	{
		print("Coin Spawning!!!");
		updateCounter -= Time.deltaTime;
		// The countdown fires once it drops below zero, then restarts from fallingCoins; with
		// fallingCoins at 0, a coin spawns every fixed step.
		if (!(updateCounter >= 0))
		{
			updateCounter = fallingCoins;
			this.spawnCoin();
			print("Coin Spawned!!!");
		}
	}
	
	public virtual void spawnCoin ()
	{
		float spawnX = transform.position.x + Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		float spawnY = transform.position.y;
		float spawnZ = transform.position.z + Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		this.coinSpawner(new Vector3(spawnX, spawnY, spawnZ));
	}
	
	public virtual void coinSpawner (Vector3 position)
	{
		Instantiate(Coin, position, Quaternion.identity);
		float angleX = Random.Range(0, 0);
		float angleY = Random.Range(0, 0);
		float angleZ = Random.Range(0, 0);
		this.Coins.transform.Rotate(angleX, angleY, angleZ);
		coinCounter++;
	}
	
	public virtual void Main ()
	{
	}
}
