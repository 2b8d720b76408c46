/*
 * Drives MainMenu from its scene with simulated clicks. It checks what the menu draws, which scene
 * it loads, the sounds and log lines it produces and the prefs it stores. Menu resets the Host and
 * stores level progress and the all-done flag before the scene loads, so MainMenu reads them at
 * start. Click first asserts a matching button is on screen, so clicking a control that isn't
 * drawn fails the test. The constructor makes Android the platform and empties the player name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu jobs of MainMenu, each run from the start's "MainMenu" scene with clicks.
public class MainMenuTests
{
	public MainMenuTests()
	{
		Host.Reset();
		Host.Platform = RuntimePlatform.Android;
		LevelSerializer.PlayerName = string.Empty;
	}

	// A fresh start: the engine cleared, progress stored as given, the menu scene loaded and run.
	static MainMenu Menu(int progress = 0, bool allDone = false)
	{
		// Menu resets again, so looped tests start each pass without the previous pass's scene or
		// log.
		Host.Reset();
		ConstantScript.setLevelCompleted(progress);
		ConstantScript.setAllLevelsCompleted(allDone ? 1 : 0);
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		Host.Frames(2);
		return Host.Find("MainMenu").GetComponent<MainMenu>();
	}

	static void Click(string what, int frames = 1)
	{
		// A button may be drawn by bare name, by quoted caption, or with an empty caption followed
		// by its name.
		Assert.Contains(Host.Screen, l => l.StartsWith("button") && (l == "button " + what || l == "button \"" + what + "\"" || l == "button \"\" " + what));
		Host.Click(what);
		Host.Frames(frames);
	}

	/// <summary>
	/// The title is the first quoted label on screen.
	/// </summary>
	static string Title() { return Host.Screen.First(l => l.StartsWith("label \"")); }
	static bool Shows(string line) { return Host.Screen.Contains(line); }
	static int Count(string line) { return Host.Log.Count(l => l == line); }
	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }

	[Fact]
	public void MainWindowGreetsPlayerByDefaultAndShowsEveryButton()
	{
		Menu();
		Assert.EndsWith("Welcome Player\"", Title());
		foreach (string b in new[] { "play", "loadgame", "options", "help", "credits", "quit", "moregames", "ratenow", "vicgames" })
			Assert.True(Shows("button " + b), b);
		Clean();
	}

	[Fact]
	public void PlayMapsProgressToItsSceneBehindTheLoadingWindow()
	{
		string[] scenes = { "Level01", "Level02", "Level03", "Level04", "Level06", "Level07", "Level08", "Level08a", "Level09", "Level10" };
		// Progress 0 to 9 maps to the scenes; index 4 loads Level06, since the list has no
		// Level05. Both -1 and 10 leave MainMenu loaded.
		for (int progress = -1; progress <= 10; progress++)
		{
			Menu(progress);
			Click("play");
			bool mapped = progress >= 0 && progress < 10;
			// Any other value loads nothing; the loading window shows all the same.
			Assert.Equal(mapped ? scenes[progress] : "MainMenu", Application.loadedLevelName);
			// Only progress 0 shows the level-one loading texture with "Loading..."; every other
			// value shows the plain loading texture.
			Assert.Equal(progress == 0, Shows("texture level1loading") && Shows("label \"Loading...\""));
			Assert.Equal(progress != 0, Shows("texture loading"));
			Clean();
		}
	}

	[Fact]
	public void OptionsSaveTheNameSoTheNextStartGreetsIt()
	{
		// A temporary prefs file keeps the typed name across Host.Reset, so the second start reads
		// it back; finally deletes the file.
		string path = Path.GetTempFileName();
		try
		{
			Host.PrefsPath = path;
			Scenes.Register();
			Application.LoadLevel("MainMenu");
			Host.Frames(2);
			Click("options");
			Assert.True(Shows("textarea \"Player\""));
			Host.TypeText("Sam");
			Click("Save Name");
			Host.Reset();
			Host.PrefsPath = path;
			Scenes.Register();
			Application.LoadLevel("MainMenu");
			Host.Frames(2);
			Assert.Contains("Welcome Sam", Title());
			Clean();
		}
		finally { File.Delete(path); }
	}

	[Fact]
	public void OptionsSetVolumeAndQualityAndBackReturnsToTheMainWindow()
	{
		Menu();
		Click("options");
		// A slider at 0.25 sets the listener volume. Quality reads Good, one Increase gives
		// Beautiful, and two Decreases give Simple, which is quality level 2.
		Host.Slide(0.25f);
		Host.Frame();
		Assert.Equal(0.25f, AudioListener.volume);
		Host.Frame();
		Assert.True(Shows("slider 0.25"));
		Assert.True(Shows("label \"Quality:Good\""));
		Click("Increase");
		Host.Frame();
		Assert.True(Shows("label \"Quality:Beautiful\""));
		Click("Decrease");
		Click("Decrease");
		Host.Frame();
		Assert.True(Shows("label \"Quality:Simple\""));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Click("Back");
		Host.Frame();
		Assert.Contains("Welcome", Title());
		Assert.False(Shows("button \"Save Name\""));
		Clean();
	}

	[Fact]
	public void EachWindowButtonPlaysItsMenuSoundOnce()
	{
		Menu();
		(string button, string clip)[] steps =
		{
			("options", "menuA"), ("Back", "menuB"), ("help", "menuB"), ("Back", "menuB"),
			("credits", "menuA"), ("Back", "menuB"), ("loadgame", "menuB"), ("quit", "menuB"),
		};
		// Each step pairs a button with the one menu clip it must add. Quit is clicked from a
		// fresh menu with the log cleared, and the load window is closed with Back.
		foreach (var s in steps)
		{
			if (s.button == "quit")
			{
				Menu();
				Host.Log.Clear();
			}
			// Counts are taken before the click and compared 3 frames after, so exactly one clip
			// count grows by one.
			int a = Count("PlayOneShot menuA"), b = Count("PlayOneShot menuB");
			Click(s.button, 3);
			Assert.Equal(a + (s.clip == "menuA" ? 1 : 0), Count("PlayOneShot menuA"));
			Assert.Equal(b + (s.clip == "menuB" ? 1 : 0), Count("PlayOneShot menuB"));
			if (s.button == "loadgame")
				Click("Back", 3);
		}
		Clean();
	}

	[Fact]
	public void LoadGameListsASaveFromThePauseWindowAndLoadsItAtFullSpeed()
	{
		// Progress 2 makes play load Level03.
		Menu(2);
		Click("play", 3);
		Assert.Equal("Level03", Application.loadedLevelName);
		// Pausing sets timeScale to 0. The save is later found by the pause window's gameName
		// caption.
		Click("pause", 2);
		Assert.Equal(0f, Time.timeScale);
		string caption = Host.Find("PauseWindow").GetComponent<PauseScript>().gameName;
		Click("savegame", 2);
		Click("backtomain");
		Assert.Equal("texture loading", Host.Screen.Last()); // over the HUD
		Host.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The menu keeps timeScale at 0; loading the save brings it back to 1.
		Assert.Equal(0f, Time.timeScale);

		Click("loadgame");
		// For one frame the load window shows the loading texture; the saved-games list appears on
		// the next.
		Assert.True(Shows("texture level1loading"));
		Assert.False(Shows("label \"Games\""));
		Host.Frame();
		Assert.False(Shows("texture level1loading"));
		Assert.True(Shows("label \"Games\"") && Shows("label \"Saved Games\""));
		Click(caption);
		Assert.Equal("Level03", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Clean();
	}

	[Fact]
	public void NoSaveSaysSoAndTheListShowsAtMostSevenSavesEveryPass()
	{
		Menu();
		Click("loadgame", 2);
		Assert.True(Shows("label \"No Games Saved Yet!\""));

		Application.LoadLevel("Level07");
		// Eight saves exist, but the list must show only seven.
		for (int i = 1; i <= 8; i++)
			LevelSerializer.SaveGame("save" + i);
		Application.LoadLevel("MainMenu");
		Host.Frames(2);
		Click("loadgame", 5);
		Assert.False(Shows("label \"No Games Saved Yet!\""));
		Assert.Equal(7, Host.Screen.Count(l => l.StartsWith("button \"save")));
		Clean();
	}

	[Fact]
	public void LevelsCompletedButtonsFollowProgressAndLoadTheirScenes()
	{
		// These labels are written as drawn, spacing included; "Level 5" loads Level06.
		string[] labels = { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level6", "Level7", "Level8", "Level9", "Level10" };
		string[] scenes = { "Level01", "Level02", "Level03", "Level04", "Level06", "Level07", "Level08", "Level08a", "Level09", "Level10" };
		for (int progress = 0; progress < 10; progress++)
		{
			Menu(progress);
			Click("loadgame", 2);
			// Progress p shows p + 1 level buttons.
			Assert.Equal(progress + 1, Host.Screen.Count(l => l.StartsWith("button \"Level")));
			Click(labels[progress]);
			Assert.Equal(scenes[progress], Application.loadedLevelName);
		}
		// With all levels done, the second button is drawn as "Level2 " with a trailing space.
		labels[1] = "Level2 ";
		for (int i = 0; i < 10; i++)
		{
			Menu(0, allDone: true);
			Click("loadgame", 2);
			Assert.Equal(10, Host.Screen.Count(l => l.StartsWith("button \"Level")));
			Click(labels[i]);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
		Clean();
	}

	[Fact]
	public void HelpListsEveryLineAndCreditsShowBothWithIcons()
	{
		MainMenu m = Menu();
		Click("help");
		Host.Frame();
		int at = 0;
		foreach (string line in m.helps)
		{
			// Each help line is searched for from after the previous match, so the lines must
			// appear in order.
			int i = Host.Screen.ToList().IndexOf("label \"" + line + "\"", at);
			Assert.True(i >= at, line);
			at = i + 1;
		}
		Click("Back", 2);
		Click("credits");
		Host.Frame();
		for (int i = 0; i < 2; i++)
		{
			Assert.True(Shows("label \"" + m.credits[i] + "\""));
			Assert.True(Shows("label " + m.creditIcons[i].name));
		}
		Click("Back");
		Host.Frame();
		Assert.Contains("Welcome", Title());
		Clean();
	}

	[Fact]
	public void QuitRateAndStoreButtonsAndMoreGamesOnAndroidOnly()
	{
		Menu();
		Click("quit");
		Assert.Contains("Quit", Host.Log);
		Click("ratenow");
		Click("vicgames");
		// "ratenow" and "vicgames" must each open a different http address.
		var urls = Host.Log.Where(l => l.StartsWith("OpenURL http")).ToList();
		Assert.Equal(2, urls.Count);
		Assert.NotEqual(urls[0], urls[1]);
		Click("moregames");
		Assert.Equal(1, Count("CBUIManager.ShowMoreApps"));
		// The more-apps call happens on Android but not on WindowsEditor, so its count stays at 1.
		Host.Platform = RuntimePlatform.WindowsEditor;
		Click("moregames");
		Assert.Equal(1, Count("CBUIManager.ShowMoreApps"));
		Clean();
	}

	[Fact]
	public void AnInterstitialIsMadeInStartAndOneIsAskedOnTheSecondFrame()
	{
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		// One interstitial is created on the first frame. The show request comes on the second
		// frame and only once.
		Host.Frame();
		Assert.Single(Host.Log, l => l.StartsWith("InterstitialAd ") && l.Contains("placeholder-interstitial-unit"));
		Assert.Equal(0, Count("CBUIManager.ShowInterstitial"));
		Host.Frame();
		Assert.Equal(1, Count("CBUIManager.ShowInterstitial"));
		Host.Frames(5);
		Assert.Equal(1, Count("CBUIManager.ShowInterstitial"));
		int shown = Host.Log.Count(l => l.StartsWith("InterstitialAd.Show"));
		// Clicking options shows one more ad and creates a second interstitial without destroying
		// the first.
		Click("options");
		Assert.Equal(shown + 1, Host.Log.Count(l => l.StartsWith("InterstitialAd.Show")));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("InterstitialAd.Destroy")); // the shown ad stays
		Assert.Equal(2, Host.Log.Count(l => l.StartsWith("InterstitialAd "))); // a new one takes the next request
		Clean();
	}

	[Fact]
	public void AnEmptyNameShowsTheTitleAlone()
	{
		Menu();
		Click("options");
		Host.TypeText("");
		// Saving an empty name stores "" under "Stored Name", and the title drops its welcome.
		Click("Save Name");
		Click("Back");
		Host.Frame();
		Assert.DoesNotContain("Welcome", Title());
		Assert.Equal("", PlayerPrefs.GetString("Stored Name", "unset"));
		Clean();
	}
}
