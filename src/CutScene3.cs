/*
 * Covers the screen with pageOne while the static showCutscene3 flag is true and leads on to
 * Level04. The first shown pass of an instance calls CBUIManager.ShowInterstitial on Android, and
 * every shown pass hides the player's target and raises the stored completed level. Continue saves
 * Health.coinCount as the points, frees unused assets and loads Level04, while showLoading draws
 * pageTwo over everything.
 */
using System;
using UnityEngine;

[Serializable]
public class CutScene3 : MonoBehaviour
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
    public static bool showCutscene3;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        this.swImage = this.pageOne;
        showLoading = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene3)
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
            // The stored level is only raised: with 3 stored and PlayerNewScript.level at 5 it
            // stores 5, and with 6 stored it keeps 6. OnGUI can run several times per frame, and
            // once the values are equal the write is skipped.
            if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
            {
                ConstantScript.setLevelCompleted(PlayerNewScript.level);
            }
            if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
            {
                showCutscene3 = false;
                showLoading = true;
                ConstantScript.setPoints(Health.coinCount);
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("Level04");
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
