/*
 * Fades a GUITexture's alpha in a coroutine, then optionally awards coins and counts an enemy
 * kill, then destroys itself. The static showingLevel flag is true from Start until the object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FadingScript : MonoBehaviour{
	public GUITexture myGUItexture;
	public float startLevel = 1.0f;
	public float endLevel = 0.0f;
	public float duration = 1.0f;
	public bool isPoint = false;
	public bool isLevel = false;
	public bool backgroundEnemy = false;
	public GUITexture run;
	public GUITexture paper;
	[System.NonSerialized]
	public static bool showingLevel = false;
	
	public virtual void Awake()
	{
		backgroundEnemy = false;
	}

    public virtual IEnumerator Start()
    {
		showingLevel = true;

		// Level labels skip the first fade and only run from endLevel back to startLevel.
		if (!isLevel)
			yield return StartCoroutine(Fade(startLevel, endLevel, duration));

		yield return StartCoroutine(Fade(endLevel, startLevel, duration));

	if (isPoint)
	{
			// Adds 10 coins once. isPoint is cleared afterwards.
			Health.coinCount += 10;

			if (backgroundEnemy)
				PlayerNewScript.enemyKilled++;

			// Kills 3, 6 and 9 move the player forward (the label of that kill, not a later one),
			// except on levels 4 and 5.
			if (backgroundEnemy && (PlayerNewScript.enemyKilled == 3 || PlayerNewScript.enemyKilled == 6 || PlayerNewScript.enemyKilled == 9))
				if (PlayerNewScript.level != 4 && PlayerNewScript.level != 5){
					PlayerNewScript.playerMoveForward = true;
						// run and paper are spawned only while hittingTriggers is set, which is
						// then cleared so they spawn once.
						if(PlayerNewScript.hittingTriggers)
						{
							Instantiate(this.run);
							Instantiate(this.paper);
							PlayerNewScript.hittingTriggers = false;
						}
				}

		isPoint = false;
	}
		
		showingLevel = false;	
		Destroy(this.gameObject);
}
	public virtual IEnumerator Fade(float startLevel, float endLevel, float duration)
	{
		float speed = 1.0f / duration;
		// t advances by deltaTime divided by duration, so a duration of 1 at 60 frames per second
		// takes about 60 frames.
		for (float t = 0.0f; t < 1.0f; t += Time.deltaTime * speed)
		{
            Color texColor = myGUItexture.color;
			
            texColor.a        = Mathf.Lerp(startLevel, endLevel, t);
            myGUItexture.color = texColor; 
            yield return null;
		}
	}

    public virtual void Main()
    {
    }
}
