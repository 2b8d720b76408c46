using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The khabsa button, on the GUITexture of the same object. A touch that begins on it while the
/// power is off and a khabsa is left spends one and sets isKhabsa for duration seconds; while it is
/// set, bullets and melee do the hero no harm.
/// </summary>
[Serializable]
public class KhabsaTimerScript : MonoBehaviour
{
	[NonSerialized] static public bool isKhabsa;
	public float duration = 10.0f;
	private GUITexture gui;
	
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		
		// The static outlives the scene, so a level starts with the power off.
		isKhabsa = false;
	}
	
	public virtual void Update()
	{
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began && Health.khabsaCount > 0 && !isKhabsa && gui.HitTest(touch.position))
			{
				Health.khabsaCount--;
				isKhabsa = true;
				
				// PlayerNewScript shows the particle and plays the sound once for each request.
				PlayerNewScript.showKhabsa = true;
				PlayerNewScript.khabsaPlaying = true;
				
				StartCoroutine(KhabsaTimer());
			}
		}
	}
	
	/// <summary>
	/// Scaled time, so the power does not run out while the game is paused.
	/// </summary>
	public virtual IEnumerator KhabsaTimer()
	{
		yield return new WaitForSeconds(duration);
		isKhabsa = false;
	}
}
