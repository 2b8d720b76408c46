/*
 * Shows this object's renderer only while its parent's attack clip is playing with time between
 * 0.18 and 0.5 seconds. It hides the renderer in every other case.
 */
using UnityEngine;
using System;

using Boo.Lang.Runtime;
using Random = UnityEngine.Random;

[Serializable]
public class HeroBatVisibiltyuScript : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (transform.parent.animation.IsPlaying("attack"))
		{
			if (transform.parent.animation["attack"].time > 0.18f && transform.parent.animation["attack"].time < 0.5f)
				renderer.enabled = true;
			else
				renderer.enabled = false;
		}
		else
			renderer.enabled = false;
	}
}
