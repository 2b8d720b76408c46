using System;

/// <summary>
/// End-of-level screen that shows an ad once, saves level and points, then loads Level02 behind a
/// loading image.
/// </summary>
public class CutScene1 : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D pageOne = default(UnityEngine.Texture2D);
	
	public UnityEngine.Texture2D pageTwo = default(UnityEngine.Texture2D);
	
	public UnityEngine.Texture2D pageThree = default(UnityEngine.Texture2D);
	
	public UnityEngine.Texture2D pageFour = default(UnityEngine.Texture2D);
	
	public UnityEngine.Texture2D pageFive = default(UnityEngine.Texture2D);
	
	public float changeImageSpeed = 0.2f;
	
	private UnityEngine.Texture2D swImage = default(UnityEngine.Texture2D);
	
	public float changeImageTime = 0f;
	
	public UnityEngine.Texture continueTexture = default(UnityEngine.Texture);
	
	[System.NonSerialized]
	public static bool showCutscene1 = false;
	
	[System.NonSerialized]
	public static bool showLoading = false;
	
	private bool showAd = false;

	public virtual void Start ()
	{
		this.swImage = this.pageOne;
		// Statics outlive scene loads, so the loading flag is reset. showCutscene1 is left as
		// something else set it.
		CutScene1.showLoading = false;
		this.showAd = false;
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnGUI ()
	{
		if (CutScene1.showCutscene1 == true)
		{
			// OnGUI runs several times per frame, so this flag limits the interstitial to once per
			// scene. It shows only on Android.
			if (!this.showAd)
			{
				UnityEngine.RuntimePlatform platform = UnityEngine.Application.platform;
				if (platform == UnityEngine.RuntimePlatform.Android)
				{
					CBUIManager.ShowInterstitial();
				}
				this.showAd = true;
			}
			PlayerNewScript.showTarget = false;
			float bgX = (float)0;
			float bgY = (float)0;
			int bgWidth = UnityEngine.Screen.width;
			int bgHeight = UnityEngine.Screen.height;
			UnityEngine.Rect bgRect = default(UnityEngine.Rect);
			bgRect.x = bgX;
			bgRect.y = bgY;
			bgRect.width = bgWidth;
			bgRect.height = bgHeight;
			UnityEngine.Texture bgTexture = (UnityEngine.Texture)this.swImage;
			UnityEngine.GUI.DrawTexture(bgRect, bgTexture);
			int levelCompleted = ConstantScript.getLevelCompleted();
			// The stored level is only ever raised, never lowered.
			if (levelCompleted < PlayerNewScript.level)
			{
				ConstantScript.setLevelCompleted(PlayerNewScript.level);
			}
			int screenWidth = UnityEngine.Screen.width;
			int buttonTexWidth = this.continueTexture.width;
			// Places the button in the bottom-right corner with a 20 px margin.
			int buttonX = (screenWidth - buttonTexWidth - 20);
			int screenHeight = UnityEngine.Screen.height;
			int buttonTexHeight = this.continueTexture.height;
			int buttonY = (screenHeight - buttonTexHeight - 20);
			int buttonWidth = ((UnityEngine.Texture)this.continueTexture).width;
			int buttonHeight = ((UnityEngine.Texture)this.continueTexture).height;
			UnityEngine.Rect buttonRect = default(UnityEngine.Rect);
			buttonRect.x = buttonX;
			buttonRect.y = buttonY;
			buttonRect.width = buttonWidth;
			buttonRect.height = buttonHeight;
			UnityEngine.Texture buttonTexture = (UnityEngine.Texture)this.continueTexture;
			UnityEngine.GUIStyle buttonStyle = (UnityEngine.GUIStyle)string.Empty;
			bool clicked = UnityEngine.GUI.Button(buttonRect, buttonTexture, buttonStyle);
			if (clicked == true)
			{
				// Clearing the flag keeps further OnGUI passes before the load from adding the
				// coins again.
				CutScene1.showCutscene1 = false;
				CutScene1.showLoading = true;
				int coins = Health.coinCount;
				// Health.Awake seeded coinCount with the stored points, so it holds the new total. A
				// total above 9000 stays stored until the next getPoints clamps it.
				ConstantScript.setPoints(coins);
				UnityEngine.Resources.UnloadUnusedAssets();
				UnityEngine.Application.LoadLevel("Level02");
			}
		}
		// pageTwo covers the whole screen while the level loads.
		if (CutScene1.showLoading == true)
		{
			float loadX = (float)0;
			float loadY = (float)0;
			int loadWidth = UnityEngine.Screen.width;
			int loadHeight = UnityEngine.Screen.height;
			UnityEngine.Rect loadRect = default(UnityEngine.Rect);
			loadRect.x = loadX;
			loadRect.y = loadY;
			loadRect.width = loadWidth;
			loadRect.height = loadHeight;
			UnityEngine.GUI.DrawTexture(loadRect, this.pageTwo);
		}
	}
	
	public virtual void Main ()
	{
	}
}
