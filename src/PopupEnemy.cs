/*
 * Shows the object once in front of the main camera for a random time, then hides it again: Start
 * caches the camera and hides the renderer, Spawn starts RandomCounter, and RandomCounter places,
 * shows and later hides it.
 */
using System;
using System.Collections;
using UnityEngine;
[System.Serializable]
public class PopupEnemy : MonoBehaviour
{
	public float distanceToPlayer = 3f;
	public float minTimeInView = 1f;
	public float maxTimeInView = 3f;
	public Transform cam;
	//---variables end---

	public virtual void Spawn ()
	{
		StartCoroutine("RandomCounter");
	}

	public void Start ()
	{
		cam = Camera.mainCamera.transform;
      
		renderer.enabled = false;// hide it away…
		  
		Spawn ();
	}
	
	public void Update () 
	{
	}

	public IEnumerator RandomCounter ()
	{
		renderer.enabled = true;// show it
		
		// With the camera at the origin facing +z and distanceToPlayer 3, the object lands at
		// (0,0,3).
		Vector3 pos = cam.forward;
		pos *= distanceToPlayer;
		pos += cam.position;
		transform.position = pos;
      
		yield return new WaitForSeconds(UnityEngine.Random.Range(minTimeInView, maxTimeInView));    
		renderer.enabled = false;// hide it away…
	} 
}
