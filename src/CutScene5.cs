/*
 * Covers the screen with pageOne under an optional GUISkin while the static showCutscene5 flag is
 * true. The first shown pass calls CBUIManager.ShowInterstitial on Android, and each shown pass
 * hides the player's target and raises the stored completed level. Continue stores
 * Health.coinCount as the points, opens an external web address, frees unused assets and returns
 * to MainMenu, with showLoading drawing pageTwo in the meantime.
 */
using System;
using UnityEngine;

[Serializable]
public class CutScene5 : MonoBehaviour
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

    public GUISkin skin;

    [NonSerialized]
    public static bool showCutscene5;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        showLoading = false;
        this.swImage = this.pageOne;
        // The static flag is cleared on Start, so it has to be raised after this runs for anything
        // to show.
        showCutscene5 = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene5)
        {
            // Set first in each pass (the skin goes back to the default every OnGUI call), so it
            // styles the Continue button. A missing skin leaves the current one in place.
            if (null != this.skin)
            {
                GUI.skin = this.skin;
            }
            // The flag is per instance and is set on every platform, so the call is made at most
            // once and is never retried off Android.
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
                showCutscene5 = false;
                showLoading = true;
                ConstantScript.setPoints(Health.coinCount);
                // OpenURL runs before LoadLevel in the same click, so the page request and the
                // return to MainMenu both happen.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sequelgame");
                Resources.UnloadUnusedAssets();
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
