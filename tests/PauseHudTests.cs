/*
 * Tests of the in-game HUD, the pause window and the death flow, run against the game's scripts
 * through the Host harness. The constructor resets Host and every static health, pause, boss,
 * fade, coin and cut scene flag that the scripts share between scenes. xUnit builds a new instance
 * for each test, so this stops values left by one test from changing what the next one draws. Each
 * test loads a scene with Load, steps frames, and then reads Host.Screen lines by prefix, Host.Log
 * entries and Time.timeScale. Clean runs last and asserts that no exception was logged.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PauseHudTests
{
	public PauseHudTests()
	{
		Host.Reset();
		Health.health = 100f;
		Health.alive = true;
		Health.pausePressed = false;
		Health.coinCount = 0;
		PauseScript.paused = false;
		PauseScript.isLoading = false;
		PauseScript.showRestart = false;
		BossAI.enemyDead = false;
		FadingScript.showingLevel = false;
		PlayerNewScript.grounded = false;
		RandomCoinGeneration.oilCollected = 0;
		LevelSerializer.PlayerName = string.Empty;
		// Clears every cut scene flag found by reflection, so a flag raised by an earlier test
		// cannot hide the HUD in this one.
		foreach (FieldInfo f in CutSceneFlags()) f.SetValue(null, false);
		Scenes.Register();
	}

	// The cut scenes' static flags: showCutsceneN and showLoading of CutScene1 to CutScene11.
	static FieldInfo[] CutSceneFlags()
	{
		// Looks up CutScene1 to CutScene11 by name in the assembly that holds CutScene1. It keeps
		// their public static fields whose names begin with show.
		return Enumerable.Range(1, 11).Select(i => typeof(CutScene1).Assembly.GetType("CutScene" + i))
			.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => f.Name.StartsWith("show")).ToArray();
	}

	/// <summary>
	/// Steps one frame after the load request; several tests step again before they read the
	/// screen.
	/// </summary>
	static void Load(string scene) { Application.LoadLevel(scene); Host.Frame(); }
	static bool Shows(string item) { return Host.Screen.Any(l => l.StartsWith(item)); }
	static string At(string item)
	{
		// Takes the first described line that starts with the item and has a position part, and
		// returns the text after "  at ", such as "345,239 100x5". First throws when no line
		// matches, which fails the test.
		string line = Host.DescribeScreen().Split('\n').First(l => l.StartsWith(item) && l.Contains("  at "));
		return line.Substring(line.IndexOf("  at ") + 5);
	}
	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }
	static float HeroX() { return Host.Find("Hero").transform.position.x; }

	[Fact]
	public void HudShowsHealthFloorSavedCoreAndTheLevelsKhabsaAndOil()
	{
		ConstantScript.setPoints(250);
		RandomCoinGeneration.oilCollected = 3;
		Load("Level01");
		Health.health = 73.6f;
		Host.Frame();
		// Health set to 73.6 is expected to show as 73, so the label truncates rather than rounds.
		Assert.Contains("label \"Health  :  73\"", Host.Screen);
		Assert.Contains("label \"Core  :  250\"", Host.Screen);
		string[] scenes = { "Level01", "Level02", "Level03", "Level04", "Level05", "Level06", "Level07", "Level08", "Level08a", "Level09", "Level10", "Map15C" };
		// Expected Khabsa values, in the same order as scenes; null means the label must be
		// absent, as on Level04 and Map15C.
		string[] khabsa = { "0", "0", "1", null, null, "1", "1", null, null, "1", "1", null };
		for (int i = 0; i < scenes.Length; i++)
		{
			Load(scenes[i]);
			Host.Frame();
			Assert.True(khabsa[i] == null ? !Shows("label \"Khabsa") : Host.Screen.Contains("label \"Khabsa  :  " + khabsa[i] + "\""), scenes[i]);
			// The oil label, using the 3 set before loading, is expected only on Level05.
			Assert.Equal(scenes[i] == "Level05", Host.Screen.Contains("label \"Oil :  3\""));
			// Each load shows 100 again, even though health was set to 73.6 on the first Level01.
			Assert.Contains("label \"Health  :  100\"", Host.Screen);
		}
		Clean();
	}

	[Fact]
	public void HudAndItsPauseButtonHideWhileAnyCutSceneOrItsCoverShows()
	{
		Load("Level03");
		// Raises one flag at a time and clears it before the next, so a failure message names the
		// single flag that left the HUD visible.
		foreach (FieldInfo f in CutSceneFlags())
		{
			f.SetValue(null, true);
			Host.Frame();
			Assert.False(Shows("label \"Health") || Shows("button \"\" pause"), f.DeclaringType.Name + "." + f.Name);
			f.SetValue(null, false);
		}
		Host.Frame();
		Assert.True(Shows("label \"Health") && Shows("button \"\" pause"));
	}

	[Fact]
	public void PauseButtonOpensTheWindowAndStopsTimeThenContinueResumes()
	{
		Load("Level01");
		Host.Frames(90); // the hero's walk-in runs in FixedUpdate
		Host.Click("pause");
		Host.Frames(2);
		Assert.True(Shows("window") && Shows("button continue") && Shows("button savegame") && Shows("button backtomain"));
		Assert.Equal(0f, Time.timeScale);
		// Opening the pause window also records an interstitial request in Host.Log.
		Assert.Contains("CBUIManager.ShowInterstitial", Host.Log);
		float x = HeroX();
		Host.Frames(20);
		// With timeScale at 0 the hero's x must not change over 20 frames; after continue it must
		// grow within 5 frames.
		Assert.Equal(x, HeroX());
		Host.Click("continue");
		Host.Frames(2);
		Assert.False(Shows("window"));
		Assert.Equal(1f, Time.timeScale);
		Host.Frames(5);
		Assert.True(HeroX() > x);
		Clean();
	}

	[Fact]
	public void GoingToTheBackgroundPausesAndContinueThenLeavesTimeRunning()
	{
		Load("Level01");
		Host.AppPause(true);
		Host.Frame();
		Assert.True(Shows("window"));
		Assert.Equal(0f, Time.timeScale);
		Host.AppPause(false); // coming back does not unpause
		Host.Frames(2);
		Assert.True(Shows("window"));
		Host.Click("continue");
		Host.Frames(30);
		Assert.False(Shows("window"));
		Assert.Equal(1f, Time.timeScale);
		Clean();
	}

	[Fact]
	public void DeathShowsTheMessageThenRestartWindowOnThe180thPassAndRestartRestoresHealth()
	{
		Load("Level01");
		// A change of -100 from the reset value of 100 takes health to 0.
		Health.UpOrDown(-100f);
		Host.Frame(); // this pass still draws the HUD and marks the hero dead
		// 179 passes after the one that marks the hero dead: the message is up, but no ad has been
		// requested yet.
		Host.Frames(179);
		Assert.True(Shows("label \"You were killed!!"));
		Assert.DoesNotContain("CBUIManager.ShowInterstitial", Host.Log);
		Host.Frame(); // the 180th pass asks for the pause and the ad
		Assert.Contains("CBUIManager.ShowInterstitial", Host.Log);
		// The window appears only one pass after the request.
		Assert.False(Shows("window"));
		Host.Frame();
		Assert.True(Shows("window") && Shows("button restart") && Shows("button backtomain"));
		// The death window offers restart in place of continue and savegame.
		Assert.False(Shows("button continue") || Shows("button savegame"));
		Host.Click("restart");
		Host.Frame();
		Assert.Equal("texture loading", Host.Screen.Last()); // over the hero's name and bar
		Host.Frame();
		Assert.Equal("Level01", Application.loadedLevelName);
		Assert.Contains("label \"Health  :  100\"", Host.Screen);
		Host.Frames(80); // the level's title goes, the hero's name and bar come back
		Assert.Contains("label \"Hero\"", Host.Screen);
		Assert.True(Health.alive);
		Assert.Equal(1f, Time.timeScale);
		Clean();
	}

	[Fact]
	public void HeroBarIsTwiceHealthCappedAt300WithTheNameAndHiddenUnderTheTitle()
	{
		Load("Level01");
		Host.Frames(5);
		// Five frames in, the level title is up and the hero's name is hidden beneath it.
		Assert.True(Shows("guitexture levelTitle") && !Shows("label \"Hero\""));
		Host.Frames(60);
		Health.health = 40f;
		Host.Frame();
		Assert.Contains("label \"Hero\"", Host.Screen);
		// The bar's width is twice health: 40 gives 80, and 200 would give 400 but is capped at
		// 300.
		Assert.EndsWith(" 80x20", At("texture healthbar"));
		Health.health = 200f;
		Host.Frame();
		Assert.EndsWith(" 300x20", At("texture healthbar"));
		Clean();
	}

	[Fact]
	public void HealthScript2DrawsItsBarAndNameOverItsObject()
	{
		Host.Build(() =>
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			GameObject guard = new GameObject("Guard");
			guard.transform.position = new Vector3(0f, -2.3f, 10f);
			HealthScript2 h = guard.AddComponent<HealthScript2>();
			h.playerName = "Guard";
			h.health = 30f;
			h.maxHealth = 60f;
			h.healthTex = new Texture2D("guardbar");
		});
		Host.Frame();
		// The box and the texture share the origin 345,239. The texture width is 100 × 30/60 = 50,
		// and the name label sits 17 pixels above at 110x15.
		Assert.Equal("345,239 100x5", At("box"));
		Assert.Equal("345,239 50x5", At("texture guardbar"));
		Assert.Equal("345,222 110x15", At("label \"Guard\""));
		Clean();
	}

	[Fact]
	public void AfterTheBossLevelTheNextLevelShowsTheHerosBar()
	{
		Load("Level04");
		Host.Frames(60);
		Assert.True(Shows("label \"Hero\""));
		BossAI.enemyDead = true; // as the boss's death sets it
		Host.Frame();
		// The boss's death hides the hero's bar on Level04.
		Assert.False(Shows("label \"Hero\""));
		// Raising the cut scene flag shows its continue button, which is expected to load Level05.
		CutScene4.showCutscene4 = true;
		Host.Frame();
		Host.Click("continue");
		Host.Frame();
		Assert.Equal("Level05", Application.loadedLevelName);
		Host.Frames(60);
		Assert.True(Shows("label \"Hero\""));
		Clean();
	}

	[Fact]
	public void PausePressWhileDeadDoesNotPause()
	{
		Load("Level01");
		Vector3 at = Host.Find("Hero").transform.position;
		Host.Build(() =>
		{
			GameObject crack = new GameObject("Crack");
			// A trigger tagged crackTrigger at the hero's position kills the hero within two
			// frames.
			crack.tag = "crackTrigger";
			crack.transform.position = at;
			crack.AddComponent<BoxCollider>().isTrigger = true;
		});
		Host.Frames(2);
		Assert.True(Shows("label \"You were killed!!"));
		Host.Click("pause");
		Host.Frames(3);
		// A pause click while dead opens no window, leaves time running and requests no ad.
		Assert.False(Shows("window"));
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("CBUIManager.ShowInterstitial", Host.Log);
		Clean();
	}

	[Fact]
	public void HudComesBackOnTheLevelLoadedFromACutScene()
	{
		Load("Level01");
		// Continue on the first cut scene is expected to load Level02 and show its HUD within 60
		// frames.
		CutScene1.showCutscene1 = true;
		Host.Frame();
		Host.Click("continue");
		Host.Frames(60);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.Contains("label \"Health  :  100\"", Host.Screen);
	}
}
