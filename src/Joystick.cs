using UnityEngine;
using System;

/// <summary>
/// On-screen stick on the GUITexture of the same object. A touch that begins inside the texture
/// takes the stick until that finger lifts; GetAxis gives the finger's offset from the texture's
/// centre over half its size, at most length 1.
/// </summary>
[Serializable]
public class Joystick : MonoBehaviour
{
	private GUITexture gui;
	private int fingerId = -1;
	private Vector2 fingerPosition;
	
	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}
	
	public virtual void Update()
	{
		bool fingerDown = false;
		
		foreach(Touch touch in Input.touches)
		{
			if(fingerId == -1 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				fingerId = touch.fingerId;
			
			if(touch.fingerId == fingerId && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				fingerPosition = touch.position;
				fingerDown = true;
			}
		}
		
		// The stick is let go once its finger has lifted.
		if(!fingerDown)
			fingerId = -1;
	}
	
	/// <summary>
	/// x to the right and y up, in half sizes of the texture from its centre; zero with no finger.
	/// </summary>
	public virtual Vector3 GetAxis()
	{
		if(fingerId == -1)
			return Vector3.zero;
		
		// The texture's screen rect is its pixelInset placed at its position as a viewport point.
		Rect inset = gui.pixelInset;
		float halfWidth = inset.width / 2;
		float halfHeight = inset.height / 2;
		float centreX = transform.position.x * Screen.width + inset.x + halfWidth;
		float centreY = transform.position.y * Screen.height + inset.y + halfHeight;
		
		Vector3 axis = new Vector3((fingerPosition.x - centreX) / halfWidth, (fingerPosition.y - centreY) / halfHeight, 0);
		if(axis.sqrMagnitude > 1)
			axis.Normalize();
		
		return axis;
	}
}
