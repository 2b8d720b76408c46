/*
 * Keeps a vertical column of platforms: one is placed at spawnPosition on start, another is added
 * once the newest is more than spawnDistance below spawnPosition, and any below destroyPosition
 * are destroyed and removed from the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlatformGenerator : MonoBehaviour
{
	public GameObject platform;

	public Transform spawnPosition;

	public Transform destroyPosition;

	public float spawnDistance;

	private GameObject lastPlatform;

	private List<GameObject> platforms = new List<GameObject>();

	public virtual void Start()
	{
		lastPlatform = Instantiate(platform, spawnPosition.position, Quaternion.identity) as GameObject;
		platforms.Add(lastPlatform);
	}

	public virtual void Update()
	{
		if (lastPlatform.transform.position.y + spawnDistance < spawnPosition.position.y)
		{
			InstantiatePlatform();
		}
		
		// Every platform is checked, not only the newest, so older ones go once they drop below
		// destroyPosition.
		for (int i = platforms.Count - 1; i >= 0; i--)
		{
			if (platforms[i].transform.position.y < destroyPosition.position.y)
			{
				// Iterating from the end keeps the remaining indices valid after RemoveAt.
				Destroy(platforms[i]);
				platforms.RemoveAt(i);
			}
		}
	}

	public virtual void InstantiatePlatform()
	{
		// The integer Random.Range excludes 13, so x runs from -2.6 to 2.4 in steps of 0.2, while
		// z stays at 1.
		lastPlatform = Instantiate(platform, new Vector3(UnityEngine.Random.Range(-13, 13) * 0.2f, spawnPosition.position.y, 1), Quaternion.identity) as GameObject;
		platforms.Add(lastPlatform);
	}

	public virtual void Main()
	{
	}
}
