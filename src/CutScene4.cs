/*
 * Covers the screen with pageOne while the static showCutscene4 flag is true, then sends the
 * player to Level05. On the first shown pass it calls CBUIManager.ShowInterstitial when running on
 * Android, and each shown pass hides the player's target and lifts the stored completed level to
 * PlayerNewScript.level. Continue carries Health.coinCount into the points.
 */
using System;
using UnityEngine;

[Serializable]
public class CutScene4 : MonoBehaviour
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
    public static bool showCutscene4;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        showLoading = false;
        this.swImage = this.pageOne;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene4)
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
            // GUI.Button returns true only in the event pass that takes the click, so the block
            // below runs once per click.
            if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
            {
                // Clearing the flag first stops the image, the level write and the button in the
                // passes left before Level05 replaces the scene, while showLoading draws pageTwo.
                showCutscene4 = false;
                showLoading = true;
                ConstantScript.setPoints(Health.coinCount);
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("Level05");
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
