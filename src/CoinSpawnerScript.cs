using UnityEngine;

public class CoinSpawnerScript : MonoBehaviour
{
	public int rangeSpawnFromCentre = (int)0;
	
	public float updateCounter = (float)0;
	
	public float fallingCoins = (float)0;
	
	public int coinsInArea = (int)0;
	
	public int coinCounter = (int)0;
	
	public Transform prefabCoin = default(Transform);
	
	public GameObject Coins = default(GameObject);

	public GameObject Coin = default(GameObject);
	
	public int force = (int)0;
	
	public virtual void FixedUpdate ()
	{
		print("Coin Spawning!!!");
		updateCounter -= Time.deltaTime;
		// The countdown runs in fixed steps. Starting at 0 spawns on the first step, and
		// fallingCoins of 0 spawns every step.
		if (!(updateCounter >= 0))
		{
			updateCounter = fallingCoins;
			this.spawnCoin();
			print("Coin Spawned!!!");
		}
	}
	
	public virtual void spawnCoin ()
	{
		// Picks a random spot in a square of side 2 × rangeSpawnFromCentre at the spawner's
		// height. A range of 0 always uses the centre.
		float spawnX = ((Component)(Component)this).transform.position.x + Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		float spawnY = ((Component)(Component)this).transform.position.y;
		float spawnZ = ((Component)(Component)this).transform.position.z + Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		Vector3 spawnPos = new Vector3(spawnX, spawnY, spawnZ);
		this.coinSpawner(spawnPos);
	}
	
	public virtual void coinSpawner (Vector3 position)
	{
		Instantiate(Coin, position, Quaternion.identity);
		int randX = Random.Range(0, 0);
		float angleX = (float)randX;
		int randY = Random.Range(0, 0);
		float angleY = (float)randY;
		int randZ = Random.Range(0, 0);
		float angleZ = (float)randZ;
		((Component)(Component)this.Coins.transform).transform.Rotate(angleX, angleY, angleZ);
		// Counts every spawn and is never reset here.
		coinCounter++;
	}
	
	public virtual void Main ()
	{
	}
}
