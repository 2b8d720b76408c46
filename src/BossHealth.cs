/*
 * Draws the boss's health bar and name label in the top-right corner of the screen. Awake sets the
 * label style and resets the shared static health to the configured maximum, and Start fixes the
 * bar's rectangle once. Each frame Update turns the static health into a percentage, and OnGUI
 * draws the bar at that width, hidden while the level text or loading screen shows or the boss is
 * dead.
 */
using UnityEngine;

[System.Serializable]
public class BossHealth : MonoBehaviour {
	
	public string playerName;
	public float adjustment = 2.3f;
	public float maxHealth = 100;
	public float health;
	public Texture healthTex;
	public Texture boxTex;
	public static float bossHealthCount;

	private Vector3 worldPosition = new Vector3();
	private Vector3 screenPosition = new Vector3(); 
	private Transform myTransform;						// TRANSFORM OF THE HEALTH BAR
	private Camera myCamera;							// CAMERA TO VIEW 
	
	// STEPS
	int healthBarHeight = 5;
	int healthBarLeft = 110;
	int barTop = 1;
	float healthBarLength = 100;
	int labelTop = 18;
	int labelWidth = 110;
	int labelHeight = 15;
	
	GUIStyle myStyle = new GUIStyle();	// STYLE OF THE GUI

	bool showingLevel = false;
	bool showingLoading = false;

	public float angle = 0;
	private Vector2 pos = new Vector2( 0, 0 ); // pos of the player or whatever you want to rotate
	private Vector2 pivot;
	private Rect box = new Rect(200, 50, 200, 20);
	Rect rect;
	
	public virtual void Awake()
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
	
	
	public virtual void Start()
	{
		UpdateSettings();
	}
	
	// UPDATE
	public virtual void Update()
	{
		// Percentage of maxHealth, e.g. 50 remaining of 100 gives 50.
		healthBarLength = (bossHealthCount / maxHealth) * 100;
		showingLevel = FadingScript.showingLevel;	
		showingLoading = (bool)PauseScript.isLoading;
	}
	
	// UPDATE SETTINGS
	public virtual void UpdateSettings()
	{
		pos = new Vector2( transform.localPosition.x, transform.localPosition.y );
		// Computed only in Start, so a later screen resize keeps the old position unless
		// UpdateSettings runs again.
		rect = new Rect(Screen.width - 320, pos.y * 0.5f + 50, 300, 20);
		// The rectangle's centre, so a nonzero angle spins the bar around its middle.
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);

	}

	public virtual void  OnGUI ()
	{
		if(!showingLevel && ! showingLoading && !BossAI.enemyDead)
		{
			worldPosition = new Vector3 (myTransform.position.x, myTransform.position.y + adjustment, myTransform.position.z);
		
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);
		
			GUI.Label(new Rect(Screen.width - 320, pos.y * 0.5f + 75, labelWidth, labelHeight), playerName, myStyle);
			

			// Saved and restored below so the rotation does not carry over to GUI drawn
			// afterwards.
			Matrix4x4 matrix = GUI.matrix;
			GUIUtility.RotateAroundPivot(angle, pivot);
		
			GUI.BeginGroup(rect);
		
			// Width is 200 times the percentage over 100, e.g. 50 gives 100 pixels, measured from
			// the group's top-left.
			GUI.DrawTexture (new Rect(0, 0, box.width * healthBarLength/100, box.height), healthTex, ScaleMode.StretchToFill);
			GUI.EndGroup();
			GUI.matrix = matrix;
		}
	}
	
	
	public virtual void  Main (){
	}
}
