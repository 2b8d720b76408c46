/*
 * Extends three separate chains of platforms as this object travels. Each chain keeps its own
 * mark. Once the object is more than 20, 80 or 100 units from that mark, the chain's next platform
 * is spawned at the named end point of its last platform, with the same rotation, and the mark
 * resets to the current position.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlatformGenerationScript : MonoBehaviour
{
	public GameObject blockplatform;

	public GameObject blockplatform2;

	public GameObject blockplatform3;

	public GameObject lastplatform;

	public GameObject lastplatform2;

	public GameObject lastplatform3;

	private float deltaDistance;

	private Vector3 nextStop;

	private Vector3 nextStop2;

	private Vector3 nextStop3;

	public virtual void Start()
	{
		// Marks start 0.1 units ahead, so moving along +z, chain one spawns after just over 20.1
		// units, and again after each further 20.1.
		nextStop = transform.position + Vector3.forward * 0.1f;
		nextStop2 = transform.position + Vector3.forward * 0.1f;
		nextStop3 = transform.position + Vector3.forward * 0.1f;
	}

	public virtual void Update()
	{
		Vector3 startPosition = transform.position;
		
		if (!(Vector3.Distance(nextStop, startPosition) <= 20))
		{
			CreateNewplatform();
			nextStop = transform.position + Vector3.forward * 0.1f;
		}
		
		if (!(Vector3.Distance(nextStop2, startPosition) <= 80))
		{
			CreateNewplatform2();
			nextStop2 = transform.position + Vector3.forward * 0.1f;
		}
		
		if (!(Vector3.Distance(nextStop3, startPosition) <= 100))
		{
			CreateNewplatform3();
			nextStop3 = transform.position + Vector3.forward * 0.1f;
		}
	}

	public virtual void CreateNewplatform()
	{
		// The new platform goes at the last one's end_end child and becomes the anchor for the
		// next spawn, so the chain grows end to end.
		Vector3 newLoc = lastplatform.transform.Find("end_end").transform.position;
		lastplatform = (GameObject)Instantiate(blockplatform, newLoc, lastplatform.transform.rotation);
	}

	public virtual void CreateNewplatform2()
	{
		Vector3 newLoc = lastplatform2.transform.Find("end_end2").transform.position;
		lastplatform2 = (GameObject)Instantiate(blockplatform2, newLoc, lastplatform2.transform.rotation);
	}

	public virtual void CreateNewplatform3()
	{
		Vector3 newLoc = lastplatform3.transform.Find("end_end3").transform.position;
		lastplatform3 = (GameObject)Instantiate(blockplatform3, newLoc, lastplatform3.transform.rotation);
	}

	public virtual void Main()
	{
	}
}
