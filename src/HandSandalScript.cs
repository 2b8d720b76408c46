using UnityEngine;
using System;

/// <summary>
/// The sandal or stone the hero holds while he throws. PlayerNewScript spawns it with the throw
/// ("sidesandal" or "handthrow") already in HeroAnimation.heroAnimationName and gives it heroHand.
/// It stays at the hand while that throw plays and is removed once HeroAnimation leaves it.
/// </summary>
[Serializable]
public class HandSandalScript : MonoBehaviour
{
	public Transform heroHand;
	private string throwName;
	
	public virtual void Start()
	{
		throwName = HeroAnimation.heroAnimationName;
	}
	
	public virtual void Update()
	{
		// Only a held copy has a hand.
		if(!heroHand)
			return;
		
		if(HeroAnimation.heroAnimationName != throwName)
		{
			Destroy(gameObject);
			return;
		}
		
		transform.position = heroHand.position;
		transform.rotation = heroHand.rotation;
	}
}
