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
				if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
				{
					CBUIManager.ShowInterstitial();
				}
				this.showAd = true;
			}
			PlayerNewScript.showTarget = false;
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.swImage);
			// The stored level is only ever raised, never lowered.
			if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
			{
				ConstantScript.setLevelCompleted(PlayerNewScript.level);
			}
			// Places the button in the bottom-right corner with a 20 px margin.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - this.continueTexture.width - 20, UnityEngine.Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty) == true)
			{
				// Clearing the flag keeps further OnGUI passes before the load from adding the
				// coins again.
				CutScene1.showCutscene1 = false;
				CutScene1.showLoading = true;
				// Health.Awake seeded coinCount with the stored points, so it holds the new total. A
				// total above 9000 stays stored until the next getPoints clamps it.
				ConstantScript.setPoints(Health.coinCount);
				UnityEngine.Resources.UnloadUnusedAssets();
				UnityEngine.Application.LoadLevel("Level02");
			}
		}
		// pageTwo covers the whole screen while the level loads.
		if (CutScene1.showLoading == true)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), this.pageTwo);
		}
	}
	
	public virtual void Main ()
	{
	}
}
