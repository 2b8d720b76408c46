/*
 * Runs the pause menu through shared static flags. Health.pausePressed acts as the request: the
 * Continue button and OnApplicationPause set it, and Update consumes it to toggle paused, freeze
 * or restore Time.timeScale and show or hide the window. OnGUI draws the window through DoMyWindow
 * and, once a scene load is chosen, covers the screen with loadingTexture and raises isLoading.
 * showRestart swaps Continue and Save for a Restart button.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class PauseScript : MonoBehaviour
{
	public GUISkin skin;

	public bool doWindow = false;

	/// <summary>
	/// Holds a boxed bool; Start sets it false and OnGUI sets it true while the loading cover is
	/// drawn.
	/// </summary>
	public static object isLoading;

	/// <summary>
	/// These offsets are object fields, so each float is boxed on assignment and unboxed with
	/// RuntimeServices.UnboxSingle when drawn.
	/// </summary>
	private object leafOffset;

	private object frameOffset;

	private object skullOffset;

	private object RibbonOffsetX;

	private object FrameOffsetX;

	private object SkullOffsetX;

	private object RibbonOffsetY;

	private object FrameOffsetY;

	private object SkullOffsetY;

	private object WSwaxOffsetX;

	private object WSwaxOffsetY;

	private object WSribbonOffsetX;

	private object WSribbonOffsetY;

	private int spikeCount;

	public Texture continueTexture;

	public Texture saveGameTexture;

	public Texture backToMainTexture;

	public static bool paused = false;

	public string gameName = "SaudiArabiaWithLove";

	public Texture loadingTexture;

	private bool goToMain;

	public Texture restartTexture;

	/// <summary>
	/// When set, the window offers Restart in place of Continue and hides Save.
	/// </summary>
	public static bool showRestart = false;

	private Rect windowRect;

	public virtual void AddSpikes(float winX)
	{
		// Fills the width left after the end pieces with 22-pixel middle spikes: 640 gives (640 -
		// 152) / 22 = 22.18, truncated to 22, and any width below 174 gives none.
		spikeCount = (int)(Mathf.Floor(winX - 152) / 22);
		GUILayout.BeginHorizontal();
		GUILayout.Label(string.Empty, "SpikeLeft");
		for (int i = 0; i < spikeCount; i++)
		{
			GUILayout.Label(string.Empty, "SpikeMid");
		}
		GUILayout.Label(string.Empty, "SpikeRight");
		GUILayout.EndHorizontal();
	}

	public virtual void FancyTop(float topX)
	{
		// Centres the ornaments on topX: at 640 the leaf, frame and skull start at 256, 293 and
		// 300.
		leafOffset = topX / 2 - 64;
		frameOffset = topX / 2 - 27;
		skullOffset = topX / 2 - 20;
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(leafOffset), 18, 0, 0), string.Empty, "GoldLeaf");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(frameOffset), 3, 0, 0), string.Empty, "IconFrame");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(skullOffset), 12, 0, 0), string.Empty, "Skull");
	}

	public virtual void WaxSeal(float x, float y)
	{
		// Offsets are relative to the given point, and the ribbon is drawn first so the seal lies
		// over it.
		WSwaxOffsetX = x - 120;
		WSwaxOffsetY = y - 115;
		WSribbonOffsetX = x - 114;
		WSribbonOffsetY = y - 83;
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(WSribbonOffsetX), RuntimeServices.UnboxSingle(WSribbonOffsetY), 0, 0), string.Empty, "RibbonBlue");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(WSwaxOffsetX), RuntimeServices.UnboxSingle(WSwaxOffsetY), 0, 0), string.Empty, "WaxSeal");
	}

	public virtual void DeathBadge(float x, float y)
	{
		// Parts are placed from the badge's top-left corner; the ribbon sits 22 lower and is drawn
		// first so the frame and skull cover it.
		RibbonOffsetX = x;
		FrameOffsetX = x + 3;
		SkullOffsetX = x + 10;
		RibbonOffsetY = y + 22;
		FrameOffsetY = y;
		SkullOffsetY = y + 9;
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(RibbonOffsetX), RuntimeServices.UnboxSingle(RibbonOffsetY), 0, 0), string.Empty, "RibbonRed");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(FrameOffsetX), RuntimeServices.UnboxSingle(FrameOffsetY), 0, 0), string.Empty, "IconFrame");
		GUI.Label(new Rect(RuntimeServices.UnboxSingle(SkullOffsetX), RuntimeServices.UnboxSingle(SkullOffsetY), 0, 0), string.Empty, "Skull");
	}

	public virtual void Start()
	{
		// Static fields and the time scale survive a scene load, so these are reset here;
		// otherwise a restart chosen while paused would begin with time frozen.
		doWindow = false;
		paused = false;
		Time.timeScale = 1;
		goToMain = false;
		isLoading = false;
		showRestart = false;
	}

	public virtual void Update()
	{
		// The window is rebuilt every frame from the screen size. It is a third of the width,
		// starts a third of the way in, and is three quarters of the height tall. Integer division
		// runs before the conversion to float, so a height of 1080 gives y 67.
		windowRect = new Rect(Screen.width / 3, Screen.height / 16, Screen.width / 3f, Screen.height / 2 + Screen.height / 4);
		
		// Consuming the flag here means each request toggles the pause once, however many times it
		// was set in between.
		if (Health.pausePressed)
		{
			PlayerNewScript.showTarget = false;
			Health.pausePressed = false;
			paused = !paused;
			
			if (paused)
			{
				Time.timeScale = 0;
				doWindow = true;
			}
			else
			{
				Time.timeScale = 1;
				doWindow = false;
			}
		}
	}

	public virtual void DoMyWindow(int windowID)
	{
		// Uses the window width, which Update recomputes from the screen size each frame.
		AddSpikes(this.windowRect.width);
		GUILayout.BeginVertical();
		GUILayout.Space(8);
		GUILayout.Label(string.Empty, "Divider");
		
		if (!showRestart)
		{
			// Rects are in window coordinates and scale with the screen: at 1920 by 1080, Continue
			// sits at (101, 240) and measures 384 by 108.
			if (GUI.Button(new Rect(Screen.width / 19, Screen.height / 4.5f, Screen.width / 5, Screen.height / 10), continueTexture, string.Empty))
			{
				// Continue does not unpause directly; Update picks up the request on the next
				// frame and restores the time scale.
				Health.pausePressed = true;
			}
		}
		else
		{
			if (GUI.Button(new Rect(Screen.width / 19, Screen.height / 4.5f, Screen.width / 5, Screen.height / 10), restartTexture, string.Empty))
			{
				// goToMain makes OnGUI draw the loading cover while the load is pending.
				goToMain = true;
				doWindow = false;
				Resources.UnloadUnusedAssets();
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		if (!showRestart)
		{
			GUILayout.Label(string.Empty, "Divider");
			
			if (GUI.Button(new Rect(Screen.width / 19, Screen.height / 3, Screen.width / 5, Screen.height / 10), saveGameTexture, string.Empty))
			{
				LevelSerializer.SaveGame(gameName);
			}
		}
		
		GUILayout.Label(string.Empty, "Divider");
		
		if (GUI.Button(new Rect(Screen.width / 19, Screen.height / 2.25f, Screen.width / 5, Screen.height / 10), backToMainTexture, string.Empty))
		{
			goToMain = true;
			doWindow = false;
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("MainMenu");
		}
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.EndHorizontal();
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		// The flag is only set, never toggled, so a notification while unpaused becomes a single
		// pause request, and once paused these calls do nothing.
		if (!paused)
		{
			Health.pausePressed = true;
		}
	}

	public virtual void OnGUI()
	{
		if (skin != null)
		{
			GUI.skin = skin;
		}
		
		if (doWindow)
		{
			// Any rect that GUI.Window returns is replaced by Update's rebuild on the next frame.
			windowRect = GUI.Window(0, windowRect, new GUI.WindowFunction(DoMyWindow), string.Empty);
		}
		
		if (goToMain)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
			isLoading = true;
			PlayerNewScript.showTarget = false;
		}
	}

	public virtual void Main()
	{
	}
}
