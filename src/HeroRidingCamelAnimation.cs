/*
 * Plays the camel-riding hero's attack and idle clips from the static heroCamelAnimationName and
 * publishes heroAction. While dead, the object drops 100 units each frame. Otherwise, unless
 * paused or in a cutscene, an attack state starts the attack. Once the attack clip passes 0.7
 * seconds, it returns to idle, and heroAction is cleared whenever idle is playing.
 */
using UnityEngine;
using System;

using Boo.Lang.Runtime;

[Serializable]
public class HeroRidingCamelAnimation : MonoBehaviour
{
	[NonSerialized] static public bool heroAction;
	[NonSerialized] static public string heroCamelAnimationName;
	private bool actionNow;
	
	
	public virtual void Start()
	{
		actionNow = false;
	}
	
	
	public virtual void Update()
	{
		if(!Health.alive)
		{
			// Runs every frame while dead, so the object keeps sinking 100 units per frame.
			float newPos = transform.position.y - 100;
			Vector3 pos = transform.position;
			pos.y = newPos;
			transform.position = pos;
		}
		else if(!PauseScript.paused && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8)
		{
			if(heroCamelAnimationName == "attack")
			{
				animation.CrossFade("attack");
				heroAction = true;
				actionNow = true;
			}
			
			// This is checked every frame regardless of state. It resets the name to idle and
			// clears the bat button touch once the attack passes 0.7 seconds.
			if(transform.animation["attack"].time > 0.7f)
			{
				animation.CrossFade("idle");
				heroCamelAnimationName = "idle";
				BatButton.touchIndex = -1;
			}
			
			
			if(transform.animation.IsPlaying("idle"))
				heroAction = false;
	
	
			// The G key starts an attack without changing heroCamelAnimationName.
			if(Input.GetKeyDown(KeyCode.G))
			{
				animation.CrossFade("attack");
				heroAction = true;
			}
		}
	}
}
