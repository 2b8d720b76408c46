/*
 * While the static showCutscene2 flag is true, OnGUI covers the screen with pageOne, hides the
 * player's target and offers a Continue button in the lower-right corner. Continue stores
 * Health.coinCount as the points, frees unused assets and starts the load, after which showLoading
 * keeps pageTwo drawn.
 */
using System;
using UnityEngine;

/// <summary>
/// Story screen before "Level03". No ad is requested here. The completed level is only ever
/// raised.
/// </summary>
[Serializable]
public class CutScene2 : MonoBehaviour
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
    public static bool showCutscene2;

    [NonSerialized]
    public static bool showLoading;

    private bool showAd;

    public virtual void Start()
    {
        this.swImage = this.pageOne;
        // Start resets showLoading but not showCutscene2, so a true value left in that static from
        // before this scene still shows the screen.
        showLoading = false;
        this.showAd = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        if (showCutscene2)
        {
            PlayerNewScript.showTarget = false;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.swImage);
            if (ConstantScript.getLevelCompleted() < PlayerNewScript.level)
            {
                ConstantScript.setLevelCompleted(PlayerNewScript.level);
            }
            // Rect example: on 1280x720 with a 200x80 texture, x = 1280-200-20 = 1060 and y =
            // 720-80-20 = 620, which leaves a 20-pixel margin from the bottom-right corner.
            if (GUI.Button(new Rect(Screen.width - this.continueTexture.width - 20, Screen.height - this.continueTexture.height - 20, this.continueTexture.width, this.continueTexture.height), this.continueTexture, string.Empty))
            {
                showCutscene2 = false;
                showLoading = true;
                ConstantScript.setPoints(Health.coinCount);
                Resources.UnloadUnusedAssets();
                Application.LoadLevel("Level03");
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
