/*
 * Covers the screen with pageOne while the static showCutscene8 flag is true and continues to
 * Level08a. The first shown pass calls CBUIManager.ShowInterstitial on Android, and each shown
 * pass hides the player's target and raises the stored completed level. Continue stores
 * Health.coinCount as the points and frees unused assets before loading.
 */
using System;
using UnityEngine;

[Serializable]
public class CutScene8 : MonoBehaviour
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
    public static bool showCutscene8;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        // Statics keep their values across scene loads, so Start resets both flags and this screen
        // stays hidden until showCutscene8 is set again.
        showLoading = false;
        this.swImage = this.pageOne;
        showCutscene8 = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene8)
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
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.swImage);
            if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
            {
                ConstantScript.setLevelCompleted(PlayerNewScript.level);
            }
            // The button sits bottom-right with a 20-pixel margin: at 800x480 with a 128x64
            // texture it is placed at x 652, y 396.
            if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
            {
                showCutscene8 = false;
                showLoading = true;
                ConstantScript.setPoints(Health.coinCount);
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("Level08a");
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
