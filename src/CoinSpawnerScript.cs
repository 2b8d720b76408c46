using System;

public class CoinSpawnerScript : UnityEngine.MonoBehaviour
{
	public int rangeSpawnFromCentre = (int)0;
	
	public float updateCounter = (float)0;
	
	public float fallingCoins = (float)0;
	
	public int coinsInArea = (int)0;
	
	public int coinCounter = (int)0;
	
	public UnityEngine.Transform prefabCoin = default(UnityEngine.Transform);
	
	public UnityEngine.GameObject Coins = default(UnityEngine.GameObject);

	public UnityEngine.GameObject Coin = default(UnityEngine.GameObject);
	
	public int force = (int)0;
	
	public virtual void FixedUpdate ()
	{
		UnityEngine.MonoBehaviour.print("Coin Spawning!!!");
		updateCounter -= UnityEngine.Time.deltaTime;
		// The countdown runs in fixed steps. Starting at 0 spawns on the first step, and
		// fallingCoins of 0 spawns every step.
		if (!(updateCounter >= 0))
		{
			updateCounter = fallingCoins;
			this.spawnCoin();
			UnityEngine.MonoBehaviour.print("Coin Spawned!!!");
		}
	}
	
	public virtual void spawnCoin ()
	{
		// Picks a random spot in a square of side 2 × rangeSpawnFromCentre at the spawner's
		// height. A range of 0 always uses the centre.
		float spawnX = ((UnityEngine.Component)(UnityEngine.Component)this).transform.position.x + UnityEngine.Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		float spawnY = ((UnityEngine.Component)(UnityEngine.Component)this).transform.position.y;
		float spawnZ = ((UnityEngine.Component)(UnityEngine.Component)this).transform.position.z + UnityEngine.Random.Range(-this.rangeSpawnFromCentre, (float)this.rangeSpawnFromCentre);
		UnityEngine.Vector3 spawnPos = new UnityEngine.Vector3(spawnX, spawnY, spawnZ);
		this.coinSpawner(spawnPos);
	}
	
	public virtual void coinSpawner (UnityEngine.Vector3 position)
	{
		UnityEngine.Object.Instantiate(Coin, position, UnityEngine.Quaternion.identity);
		int randX = UnityEngine.Random.Range(0, 0);
		float angleX = (float)randX;
		int randY = UnityEngine.Random.Range(0, 0);
		float angleY = (float)randY;
		int randZ = UnityEngine.Random.Range(0, 0);
		float angleZ = (float)randZ;
		((UnityEngine.Component)(UnityEngine.Component)this.Coins.transform).transform.Rotate(angleX, angleY, angleZ);
		// Counts every spawn and is never reset here.
		coinCounter++;
	}
	
	public virtual void Main ()
	{
	}
}
