/*
 * Draws the boss name and a rotatable health bar near the top-right of the screen. Awake sets the
 * shared static bossHealthCount to ConstantScript.BossMaxHealth, Update turns it into a percentage
 * each frame, and OnGUI draws the bar at that length. Drawing stops while a level is fading in,
 * while loading, or once FatherAI reports the enemy dead.
 */
using UnityEngine;

public class FatherHealth : MonoBehaviour
{
	
	public string playerName;
	
	
	
	
	public float adjustment = 2.3f;
	public float maxHealth = 100;
	public float health;
	public Texture healthTex;
	public Texture boxTex;
	
	public static float bossHealthCount;
	
	private Vector3 worldPosition;
	private Vector3 screenPosition;
	private Transform myTransform;
	private Camera myCamera;
	
	private int healthBarHeight = 5;
	private int healthBarLeft = 110;
	private int barTop = 1;
	private float healthBarLength = 100;
	
	
	private int labelTop = 18;
	private int labelWidth = 110;
	private int labelHeight = 15;
	
	
	private GUIStyle myStyle = new GUIStyle();
	
	
	
	private bool showingLevel;
	private bool showingLoading;
	
	public float angle = 0.0f;
	private Vector2 pos = new Vector2(0,0);
	private Vector2 pivot =  new Vector2(0,0);
	private Rect box = new Rect(200, 50, 200, 20);
	private Rect rect;

	// Initialize the health as full
	
	public void Awake ()
	{
		myTransform = transform;
		myCamera = Camera.main;
		
		
		myStyle.normal.textColor = Color.red;
		myStyle.fontSize = 18;
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.clipping = TextClipping.Overflow;
		
		bossHealthCount = ConstantScript.BossMaxHealth;
		
		showingLevel = FadingScript.showingLevel;
	}
	
	public void Start ()
	{
		UpdateSettings ();
	} 
 
	public void Update ()
	{
		// Percentage of maxHealth; e.g. 50 of 100 gives 50.
		healthBarLength = bossHealthCount / maxHealth * 100;
		
		showingLevel = FadingScript.showingLevel;
		showingLoading = (bool)PauseScript.isLoading;
	}
	
	public void UpdateSettings ()
	{
		pos = new Vector2(transform.localPosition.x, transform.localPosition.y);
		// Bar area starts 320 px from the right edge; the pivot is its centre, used for rotating
		// by angle.
		rect = new Rect(Screen.width - 320, pos.y * 0.5f + 50, 300, 20);
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
	}
 
	public void OnGUI()
	{
		
		if (!showingLevel && !showingLoading && !FatherAI.enemyDead)
		{
			worldPosition = new Vector3(myTransform.position.x, myTransform.position.y + adjustment, myTransform.position.z);
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);
			
			GUI.Label(new Rect(Screen.width - 320, (pos.y * 0.5f) + 25 + 50, labelWidth, labelHeight ),playerName, myStyle );
		
		
		
			// Restored after drawing so the rotation does not affect other GUI calls.
			Matrix4x4 matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle, pivot);
			GUI.BeginGroup(rect);
			// Width scales box.width by the percentage: full health is 200 px and 50 gives 100 px,
			// inside the 300 px group.
			GUI.DrawTexture(new Rect(0, 0, (box.width * healthBarLength / 100), box.height), healthTex, ScaleMode.StretchToFill);
			
			GUI.EndGroup();
			GUI.matrix = matrixBackup;
			
		}
	}
	
}
