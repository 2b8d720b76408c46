using UnityEngine;
using System;

/// <summary>
/// The ghotra button on the GUITexture of the same object. A touch that begins on it while
/// touchIndex is -1 takes touchIndex and starts the hero's ghotra. The game puts touchIndex back to
/// -1 when the action ends.
/// </summary>
[Serializable]
public class GhotraButton : MonoBehaviour
{
	[NonSerialized] static public int touchIndex = -1;
	private GUITexture gui;
	
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}
	
	public virtual void Update()
	{
		foreach(Touch touch in Input.touches)
		{
			if(touchIndex == -1 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
			{
				touchIndex = touch.fingerId;
				HeroAnimation.heroAnimationName = "ghotra";
			}
		}
	}
}
