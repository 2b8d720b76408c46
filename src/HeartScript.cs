/*
 * Health pickup: when a collider tagged Player enters its trigger, it adds health through
 * Health.UpOrDown and destroys itself.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class HeartScript : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{												
		if (other.gameObject.tag == "Player")
		{	
			// Only level 6 gives 30. Level 10 and every other level give 20.
			if(PlayerNewScript.level == 10) 		
				Health.UpOrDown(20f);
				
			
			else if(PlayerNewScript.level == 6) 		
				Health.UpOrDown(30f);
				 
			else
				Health.UpOrDown(20f);
			
			
			Destroy(gameObject);
		}
	}
}
