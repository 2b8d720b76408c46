using System;
using UnityEngine;

[System.Serializable]
public class PlatformGenerator : MonoBehaviour
{
	public GameObject platform;

	public Transform spawnPosition;

	public Transform destroyPosition;

	public float spawnDistance;

	private GameObject lastPlatform;

	public PlatformGenerator()
	{
	}

	public virtual void Start()
	{
		lastPlatform = Instantiate(platform, spawnPosition.position, Quaternion.identity) as GameObject;
	}

	public virtual void Update()
	{
		// A new platform spawns once the last one has dropped more than spawnDistance below
		// spawnPosition.
		if (lastPlatform.transform.position.y + spawnDistance < spawnPosition.position.y)
		{
			InstantiatePlatform();
		}
		
		if (lastPlatform.transform.position.y < destroyPosition.position.y)
		{
			UnityEngine.Object.Destroy(lastPlatform);
		}
	}

	public virtual void InstantiatePlatform()
	{
		// The integer Range excludes 13, so x runs from -2.6 to 2.4 in steps of 0.2, and z is
		// always 1.
		lastPlatform = Instantiate(platform, new Vector3(UnityEngine.Random.Range(-13, 13) * 0.2f, spawnPosition.position.y, 1), Quaternion.identity) as GameObject;
	}

	public virtual void Main()
	{
	}
}
