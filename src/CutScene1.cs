/*
 * Shows the end-of-level cutscene while the static showCutscene1 flag is true. It requests one
 * interstitial on Android, draws a full-screen image and saves the completed level. A continue
 * button stores points and loads Level02 behind the pageTwo loading image.
 */
using UnityEngine;

public class CutScene1 : MonoBehaviour
{
	public Texture2D pageOne;
	
	public Texture2D pageTwo;
	
	public Texture2D pageThree;
	
	public Texture2D pageFour;
	
	public Texture2D pageFive;
	
	public float changeImageSpeed = 0.2f;
	
	private Texture2D swImage;
	
	public float changeImageTime = 0f;
	
	public Texture continueTexture;
	
	[System.NonSerialized]
	public static bool showCutscene1 = false;
	
	[System.NonSerialized]
	public static bool showLoading = false;
	
	/// <summary>
	/// Guard so the ad request runs once per scene load, even though OnGUI runs several times a
	/// frame.
	/// </summary>
	private bool showAd = false;

	public virtual void Start ()
	{
		this.swImage = this.pageOne;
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
			if (!this.showAd)
			{
				if (Application.platform == RuntimePlatform.Android)
				{
					CBUIManager.ShowInterstitial();
				}
				this.showAd = true;
			}
			PlayerNewScript.showTarget = false;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.swImage);
			// Only raises the saved level, so replaying an earlier level never lowers progress.
			if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
			{
				ConstantScript.setLevelCompleted(PlayerNewScript.level);
			}
			if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
			{
				CutScene1.showCutscene1 = false;
				CutScene1.showLoading = true;
				// Health.Awake seeded coinCount with the stored points, so it holds the new total. A
				// total above 9000 stays stored until the next getPoints clamps it.
				ConstantScript.setPoints(Health.coinCount);
				Resources.UnloadUnusedAssets();
				Application.LoadLevel("Level02");
			}
		}
		// A separate check, so the loading image still draws in the same OnGUI pass in which the
		// button clears showCutscene1.
		if (CutScene1.showLoading == true)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.pageTwo);
		}
	}
	
	public virtual void Main ()
	{
	}
}
