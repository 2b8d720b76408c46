/*
 * Keeps the player's health in a static field that other code changes through UpOrDown, and draws
 * the in-game HUD with IMGUI. Start resets health, alive state and the per-level Khabsa count.
 * Awake loads the coin count. Update turns health into a bar width. OnGUI draws the health,
 * Khabsa, oil and core counters while the player is alive and no cutscene or loading screen shows.
 * When health reaches zero, OnGUI marks the player dead and later raises the restart screen.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class Health : MonoBehaviour
{
  public static string enemy;
  public float hp;
  public float maxhp = 100f;
  public int healthbarWidth;
  public GameObject myHealthbar;
  public Camera cameraMain;
  public GUISkin st;
  public GUIStyle pause;
  public GUIStyle exit;
  public GUISkin skin;
  public GameObject myhb;
  public bool doWindow0 = true;
  private Rect windowRect0 = new Rect(10f, -30f, Screen.width - 10, 100f);
  /// <summary>
  /// Shared by every instance and by outside callers; Update copies it into hp each frame.
  /// </summary>
  public static float health = 100f;
  public static bool alive = true;
  public static bool pausePressed;
  private object leafOffset;
  private object frameOffset;
  private object skullOffset;
  private object RibbonOffsetX;
  private object FrameOffsetX;
  private object SkullOffsetX;
  private object RibbonOffsetY;
  private object FrameOffsetY;
  private object SkullOffsetY;
  public Font f;
  public GUIStyle s;
  private object WSwaxOffsetX;
  private object WSwaxOffsetY;
  private object WSribbonOffsetX;
  private object WSribbonOffsetY;
  private int spikeCount;
  public static int khabsaCount;
    public static int coinCount;
  public Texture strip;
  public GameObject head;
  public float explosionLife = 5f;
  public GameObject explosionPrefab;
    /// <summary>
    /// Counts OnGUI calls since death, not frames, because Unity can call OnGUI several times per
    /// frame.
    /// </summary>
    private int deathCount;

    public void Awake()
  {
    coinCount = ConstantScript.getPoints();
  }

  public void Start()
  {
    pause = st.GetStyle("pause");
    exit = st.GetStyle("quit");
    // Levels 1, 2, 4 and 11 start with no Khabsa; every other level starts with one.
    if (PlayerNewScript.level == 4 || PlayerNewScript.level == 1 || PlayerNewScript.level == 2 || PlayerNewScript.level == 11)
    {
      khabsaCount = 0;
    }
    else
    {
      khabsaCount = 1;
    }
    healthbarWidth = Screen.width / 2;
    health = ConstantScript.playerMaxHealth;
    alive = true;
    hp = ConstantScript.playerMaxHealth;
    maxhp = ConstantScript.playerMaxHealth;
    deathCount = 0;
    // Runs after health is reset, so the ad manager is enabled for each fresh start of this
    // component.
    CBUIManager.OnEnable();
  }
  
  public void Update()
  {
    hp = health;
    // This is a fraction of max health, so the 0 to 100 clamp below mostly guards against negative
    // health. For example, hp 50 and maxhp 100 give 0.5, so the width is 25.
    float a = hp / maxhp;
    if (!(a >= 0))
    {
      a = 0;
    }
    if (!(a <= 100))
    {
      a = 100;
    }
    healthbarWidth = (int)(a * 50);
  }
  
  public void OnGUI()
  {
    s.font = f;
    s.normal.textColor = Color.white;
    s.fontSize = Screen.width / 36;
    // The whole HUD, including the pause button, is skipped while loading or while any cutscene or
    // its loading screen is showing.
    if (!RuntimeServices.ToBool(PauseScript.isLoading) && !CutScene1.showCutscene1 && !CutScene2.showCutscene2 && !CutScene3.showCutscene3 && !CutScene4.showCutscene4 && !CutScene5.showCutscene5 && !CutScene6.showCutscene6 && !CutScene7.showCutscene7 && !CutScene8.showCutscene8 && !CutScene9.showCutscene9 && !CutScene10.showCutscene10 && !CutScene11.showCutscene11 && !CutScene1.showLoading && !CutScene2.showLoading && !CutScene3.showLoading && !CutScene4.showLoading && !CutScene5.showLoading && !CutScene6.showLoading && !CutScene7.showLoading && !CutScene8.showLoading && !CutScene9.showLoading && !CutScene10.showLoading && !CutScene11.showLoading)
    {
      if (alive)
      {
        GUI.DrawTexture(new Rect(Screen.width / 64, Screen.height / 24, Screen.width / 6, Screen.height / 13.5f), strip);
        GUI.DrawTexture(new Rect(Screen.width / 4.38f, Screen.height / 24, Screen.width / 6, Screen.height / 13.5f), strip);
        GUI.DrawTexture(new Rect(Screen.width / 3 + Screen.width / 10, Screen.height / 24, Screen.width / 6, Screen.height / 13.5f), strip);
        // The Khabsa label is hidden on levels 4, 5, 8, 9 and 11; level 5 shows the oil counter
        // instead.
        if (PlayerNewScript.level != 5 && PlayerNewScript.level != 4 && PlayerNewScript.level != 11 && PlayerNewScript.level != 8 && PlayerNewScript.level != 9)
        {
          GUI.Label(new Rect(Screen.width / 4, Screen.height / 22, Screen.width / 6, Screen.height / 13.5f), "Khabsa  :" + "  " + khabsaCount, s);
        }
        if (PlayerNewScript.level == 5)
        {
          GUI.DrawTexture(new Rect(Screen.width / 2 + Screen.width / 6, Screen.height / 24, Screen.width / 6, Screen.height / 13.5f), strip);
          GUI.Label(new Rect(Screen.width / 2 + Screen.width / 5, Screen.height / 22, Screen.width / 6, Screen.height / 13.5f), "Oil :" + "  " + RandomCoinGeneration.oilCollected, s);
        }
        GUI.Label(new Rect(Screen.width / 24, Screen.height / 22, Screen.width / 6, Screen.height / 13.5f), "Health  :" + "  " + Mathf.Floor(health), s);
        GUI.Label(new Rect(Screen.width / 3 + Screen.width / 8, Screen.height / 22, Screen.width / 6, Screen.height / 13.5f), "Core  :" + "  " + coinCount, s);
      }
      else if (!alive)
      {
        GUI.Label(new Rect(10, 10, 250, 50), "You were killed!! ");
        deathCount++;
        // Uses == so the restart screen and interstitial fire only once, when the counter passes
        // exactly 180.
        if (deathCount == 180)
        {
          pausePressed = true;
          PauseScript.showRestart = true;
          CBUIManager.ShowInterstitial();
        }
      }
      // A negation is used so that a NaN health also counts as dead; this check runs after
      // drawing, so the death text appears from the next GUI call.
      if (!(health > 0) && alive)
      {
        alive = false;
      }
      // The button is drawn even after death, but it only pauses the game while the player is
      // alive.
      if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 2.5f, Screen.height / 24, Screen.width / 16f, Screen.height / 12), string.Empty, pause) && alive)
      {
        pausePressed = true;
        CBUIManager.ShowInterstitial();
      }
    }
  }
  
  /// <summary>
  /// Adds without clamping: negative amounts deal damage, and health can go above max or below
  /// zero.
  /// </summary>
  public static void UpOrDown(float amount)
  {
    health += amount;
  }
}
