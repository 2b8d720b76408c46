/*
 * Draws a health bar and name label floating above this object in screen space. Awake caches the
 * transform and main camera and styles the label. Update turns health into a bar width of 0 to 100
 * pixels. OnGUI projects a point above the object to the screen and draws an empty 100-pixel
 * frame, the filled texture over it and the name above.
 */
using UnityEngine;

using System;


[Serializable]
public class HealthScript2 : MonoBehaviour
{
	public string playerName;
	/// <summary>
	/// Height in world units added to the object's y to get the anchor point for the bar and label.
	/// </summary>
	public float adjustment = 2.3f;
	public float maxHealth = 100;
	public float health;
	public Texture healthTex;
	private Vector3 worldPosition = new Vector3();
	private Vector3 screenPosition = new Vector3();
	private Transform myTransform;
	public Camera myCamera;
	private int healthBarHeight = 5;
	private int healthBarLeft = 110;
	private int barTop = 1;
	private float healthBarLength = 100; 
	private int labelTop = 18;
	private int labelWidth = 110;
	private int labelHeight = 15;
	private GUIStyle myStyle = new GUIStyle();
	
	
	public virtual void Awake()
	{
		myTransform = transform;
		myCamera = Camera.main;
		myStyle.normal.textColor = Color.green;
		myStyle.fontSize = 12;
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.clipping = TextClipping.Overflow;
		
	}
	
	public virtual void Update()
	{
		// Example: health 25 of maxHealth 100 gives a 25-pixel bar. Health above maxHealth draws
		// past the 100-pixel frame.
		healthBarLength = (health / maxHealth) * 100;
	}
	
	public virtual void OnGUI()
	{
			worldPosition = new Vector3(myTransform.position.x, myTransform.position.y + adjustment, myTransform.position.z);
			
			print("World Position: " + worldPosition);
			print("Screen Position:" + myCamera.WorldToScreenPoint(worldPosition));
			
			// WorldToScreenPoint measures y from the bottom of the screen. GUI rects measure from
			// the top, hence Screen.height minus y below.
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);
			
			//place the bar centered on the player name and under it.
			GUI.Box(new Rect(screenPosition.x-healthBarLeft/2, Screen.height-screenPosition.y-barTop, 100, healthBarHeight), string.Empty);
			// healthBarLeft/2 is integer division (55), so the bar starts 55 pixels left of the
			// anchor point.
			GUI.DrawTexture(new Rect(screenPosition.x-healthBarLeft/2, Screen.height-screenPosition.y-barTop, healthBarLength , healthBarHeight), healthTex);
			GUI.Label(new Rect(screenPosition.x-labelWidth/2, Screen.height-screenPosition.y-labelTop, labelWidth, labelHeight), playerName, myStyle);
	}
}
