/*
 * Draws a name label and a rotatable health bar whose length follows the static Health.health. The
 * bar's position and pivot come from this object's local position. They are computed once in Start
 * through UpdateSettings, so call UpdateSettings again after moving the object. Update caches the
 * level-display and loading flags, and OnGUI hides everything while either is set or the boss is
 * dead.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerHealth : MonoBehaviour
{
  public string playerName;
  public float adjustment = 2.3f;
  public float maxHealth = 100f;
  public float health;
  public Texture healthTex;
  public Texture boxTex;
  private Vector3 worldPosition = new Vector3();
  private Vector3 screenPosition = new Vector3();
  private Transform myTransform;
  private Camera myCamera;
  private int healthBarHeight = 5;
  private int healthBarLeft = 110;
  private int barTop = 1;
  private float healthBarLength = 100f;
  private int labelTop = 22;
  private int labelWidth = 110;
  private int labelHeight = 15;
  private GUIStyle myStyle = new GUIStyle();
  private bool showingLevel;
  private bool showingLoading;
  public float angle;
  Vector2 pos = new Vector2(0, 0);
  Vector2 pivot;
  Rect box = new Rect(200, 50, 200, 20);
  Rect rect;

  public void Awake()
  {
    myTransform = this.transform;
    myCamera = Camera.main;
    myStyle.normal.textColor = Color.red;
    myStyle.fontSize = 18;
    myStyle.fontStyle = FontStyle.Bold;
    myStyle.clipping = TextClipping.Overflow;
    showingLevel = FadingScript.showingLevel;
  }

  public void Start()
  {
    UpdateSettings();
  }
  
  public void Update()
  {
    // Percent of maxHealth. For example, health 50 with maxHealth 100 gives 50, and OnGUI then
    // draws 200 × 50 / 100 = 100 pixels.
    healthBarLength = (Health.health / maxHealth) * 100f;
    showingLevel = FadingScript.showingLevel;
    showingLoading = RuntimeServices.UnboxBoolean(PauseScript.isLoading);
  }
  
  public void UpdateSettings()
  {
    pos = new Vector2(transform.localPosition.x, transform.localPosition.y);
    // Local coordinates are halved and offset to get the screen rect; the pivot below is that
    // rect's centre, so the bar rotates about its middle.
    rect = new Rect(pos.x * 0.5f + 20, pos.y * 0.5f + 50, 300, 20);
    pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
  }
  
  public void OnGUI()
  {
    if (!showingLevel && !showingLoading && !BossAI.enemyDead)
    {
      worldPosition = new Vector3(myTransform.position.x, myTransform.position.y + adjustment, myTransform.position.z);
      screenPosition = myCamera.WorldToScreenPoint(worldPosition);
      GUI.Label(new Rect(pos.x * 0.5f + 270, pos.y * 0.5f + 75, (float)labelWidth, (float)labelHeight), playerName, myStyle);
      // RotateAroundPivot changes GUI.matrix, so the old matrix is restored after drawing;
      // otherwise later GUI calls would also be rotated.
      Matrix4x4 matrixBackup = GUI.matrix;
      GUIUtility.RotateAroundPivot(angle, pivot);
      GUI.BeginGroup(rect);
      GUI.DrawTexture(new Rect(0, 0, box.width * healthBarLength / 100f, box.height), healthTex, ScaleMode.StretchToFill);
      GUI.EndGroup();
      GUI.matrix = matrixBackup;
    }
  }
}
