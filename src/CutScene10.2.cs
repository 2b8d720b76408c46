using System;
using UnityEngine;

/// <summary>
/// Story screen shown after a level. It draws one image full-screen, saves progress, and on
/// Continue loads "Map15C". A loading image stays on screen until the new scene replaces this one.
/// </summary>
[Serializable]
public class CutScene10 : MonoBehaviour
{
    public Texture2D pageOne;

    public Texture2D pageTwo;

    public Texture2D pageThree;

    public Texture2D pageFour;

    public Texture2D pageFive;

    public float changeImageSpeed;

    private Texture2D swImage;

    public float changeImageTime;

    public Texture continueTexture;

    /// <summary>
    /// Static, so it survives scene loads. Nothing here sets it to true. Start clears it, so it
    /// must be raised after this object's Start.
    /// </summary>
    [NonSerialized]
    public static bool showCutscene10;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public CutScene10()
    {
        this.changeImageSpeed = 0.2f;
    }

    static CutScene10()
    {
    }

    public virtual void Start()
    {
        showLoading = false;
        this.swImage = this.pageOne;
        showCutscene10 = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene10)
        {
            // OnGUI runs several times per frame, so this latch keeps the interstitial to one
            // request per instance.
            if (!this.showAd)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    CBUIManager.ShowInterstitial();
                }
                this.showAd = true;
            }
            PlayerNewScript.showTarget = false;
            GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.swImage);
            // Only ever raises the saved level. Replaying an earlier level keeps later progress.
            if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
            {
                ConstantScript.setLevelCompleted(PlayerNewScript.level);
            }
            if (GUI.Button(new Rect((float)(Screen.width - this.continueTexture.width - 20), (float)(Screen.height - this.continueTexture.height - 20), (float)this.continueTexture.width, (float)this.continueTexture.height), this.continueTexture, string.Empty))
            {
                showCutscene10 = false;
                showLoading = true;
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("Map15C");
            }
        }
        // Stays true after LoadLevel is called, covering the screen with pageTwo until the switch
        // completes.
        if (showLoading)
        {
            GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.pageTwo);
        }
    }

    public virtual void Main()
    {
    }
}
