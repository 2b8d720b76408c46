/*
 * Draws pageOne full-screen while the static showCutscene11 flag is true and, on Continue, resets
 * stored progress and returns to MainMenu. While the screen is shown, each OnGUI pass hides the
 * player's target and raises the saved completed level to PlayerNewScript.level. After Continue,
 * showLoading keeps pageTwo drawn over the screen until the load replaces the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class CutScene11 : MonoBehaviour
{
    public Texture2D pageOne;

    public Texture2D pageTwo;

    public Texture2D pageThree;

    public Texture2D pageFour;

    public Texture2D pageFive;

    public float changeImageSpeed = 0.2f;

    private Texture2D swImage;

    public float changeImageTime;

    public Texture continueTexture;

    [NonSerialized]
    public static bool showCutscene11;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        // Statics keep their values across scene loads, so both flags are cleared here, and a
        // showCutscene11 set before this Start runs is lost.
        showLoading = false;
        this.swImage = this.pageOne;
        showCutscene11 = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene11)
        {
            // showAd belongs to this instance and is set even off Android, so the interstitial
            // call is made at most once per instance.
            if (!this.showAd)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    CBUIManager.ShowInterstitial();
                }
                this.showAd = true;
            }
            PlayerNewScript.showTarget = false;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.swImage);
            if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
            {
                ConstantScript.setLevelCompleted(PlayerNewScript.level);
            }
            if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
            {
                // Clearing the flag first keeps later passes from raising the completed level
                // again after it is reset to 0 below.
                showCutscene11 = false;
                showLoading = true;
                Resources.UnloadUnusedAssets();
                ConstantScript.setPoints(0);
                ConstantScript.setAllLevelsCompleted(1);
                ConstantScript.setLevelCompleted(0);
                Application.LoadLevel("MainMenu");
            }
        }
        if (showLoading)
        {
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.pageTwo);
        }
    }

    public virtual void Main()
    {
    }
}
