/*
 * Health pickup that adds a fixed 15 through Health.UpOrDown when a Player-tagged collider enters
 * its trigger, then destroys itself.
 */
using UnityEngine;

using System;
using Boo.Lang.Runtime;

[Serializable]
public class HeartScriptLevel10 : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{												
		if (other.gameObject.tag == "Player")
		{						
			Health.UpOrDown(15f);
			
			Destroy(gameObject);
		}
	}
}
