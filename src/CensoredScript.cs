/*
 * Toggles the censored object's renderer on and off every 0.4 seconds, so it blinks; timer holds
 * the next toggle time.
 */
using UnityEngine;

public class CensoredScript : MonoBehaviour
{
	public GameObject censored;
	
	public double timer = 0;
	
	public bool onoff = false;

	public virtual void Update ()
	{
		this.sphere_blink();
	}
	
	public virtual void sphere_blink ()
	{
		if (!(Time.time <= timer))
		{
			timer = (Time.time + 0.4f);
			onoff = !onoff;
			censored.renderer.enabled = onoff;
		}
	}
	
	public virtual void Main ()
	{
	}
}
