/*
 * Checks level progress on the game's scenes through the Host, one test at a time: each loads a
 * scene, drives frames and touches, then checks the cut-scene flags, the logged calls, the saved
 * progress and the points. The level number, coin count, boss counters and cut-scene flags are
 * static, so the constructor clears them before every test. The helpers reach the flags of
 * CutScene1 to CutScene11 by reflection. The frame counts treat one second as 50 frames, as delay
 * * 50 shows.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The level number, the end of a level and the cut scenes, played on the start's scenes.
public class LevelProgressTests
{
	public LevelProgressTests()
	{
		Host.Reset();
		Scenes.Register();
		ClearFlags();
		// Host.Reset does not touch these game statics, so they are zeroed here; otherwise one
		// test's level, coins or dead boss would carry into the next.
		PlayerNewScript.level = 0;
		Health.coinCount = 0;
		BossAI.enemyHitCount = FatherAI.enemyHitCount = 0;
		BossAI.enemyDead = FatherAI.enemyDead = false;
	}

	// showCutsceneN and showLoading outlive scenes; Continue clears them in play
	static void ClearFlags()
	{
		// Sets every public static field of each cut-scene class to false, so each such field must
		// be a bool, or SetValue throws.
		for (int n = 1; n <= 11; n++)
			foreach (FieldInfo f in Cut(n).GetFields(BindingFlags.Public | BindingFlags.Static))
				f.SetValue(null, false);
	}

	/// <summary>
	/// Looks the class up by name in the assembly that holds CutScene1; an unknown name gives null,
	/// and Flag then throws on it.
	/// </summary>
	static Type Cut(int n) { return typeof(CutScene1).Assembly.GetType("CutScene" + n); }
	static FieldInfo Flag(int n) { return Cut(n).GetField("showCutscene" + n); }
	static bool Shown(int n) { return (bool)Flag(n).GetValue(null); }
	/// <summary>
	/// Matches any log line that contains the text, so a longer clip name that begins with the same
	/// words counts too.
	/// </summary>
	static int Count(string line) { return Host.Log.Count(l => l.Contains(line)); }
	/// <summary>
	/// Fails the test if any log line so far mentions an exception.
	/// </summary>
	static void Clean() { Assert.DoesNotContain(Host.Log, l => l.Contains("Exception")); }

	// Loads a level and waits out its title and the hero's walk-in.
	static GameObject Play(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frames(80);
		// Waits at most 300 more frames for heroStart to clear, so a walk-in that never ends
		// cannot hang the test.
		for (int i = 0; i < 300 && PlayerNewScript.heroStart; i++) Host.Frame();
		return Host.Find("Hero");
	}

	static void MoveTo(GameObject g, float x) { g.transform.position = new Vector3(x, g.transform.position.y, g.transform.position.z); }

	[Fact]
	public void HeroAtTheRightBoundStopsAndTheLevelsCutSceneShowsTwoSecondsLater()
	{
		// scene, the cut scene it ends with (0: none at the bound), the old man's lines
		foreach (var (scene, cut, oldMan) in new[] { ("Level01", 1, 1), ("Level02", 2, 1), ("Level03", 3, 1), ("Level04", 0, 0),
			("Level05", 5, 0), ("Level06", 6, 1), ("Level07", 7, 1), ("Level08", 8, 1), ("Level09", 10, 0), ("Map15C", 0, 0) })
		{
			Host.Log.Clear();
			ClearFlags();
			GameObject hero = Play(scene);
			float bound = Host.Find("RightBound").transform.position.x;
			PlayerNewScript.playerMoveForward = true; // as after the level's kills
			// Starts the hero 6 units short of the bound so the game settles first; the jump to
			// 1.2 units short then crosses the 2-unit mark.
			MoveTo(hero, bound - 6f);
			Host.Frames(20);
			// the stick held right and the punch pressed as the hero comes within 2 units
			Host.TouchBegin(0, new Vector2(135f, 80f));
			Host.TouchBegin(1, new Vector2(635f, 65f));
			MoveTo(hero, bound - 1.2f);
			Host.Frames(95);
			// After 95 frames the hero has stopped, but no cut scene is up yet; 10 frames later
			// exactly the level's own cut scene is up.
			Assert.False(PlayerNewScript.playerMoveForward, scene);
			Assert.Equal(-1, PunchButton.touchIndex);
			Assert.DoesNotContain(Enumerable.Range(1, 11), Shown);
			Host.Frames(10);
			Assert.Equal(oldMan, Count("PlayOneShot oldMan"));
			// A level that ends with a boss (cut 0) shows nothing at the bound.
			Assert.Equal(cut == 0 ? new int[0] : new[] { cut }, Enumerable.Range(1, 11).Where(Shown));
			Host.TouchEnd(0);
			Host.TouchEnd(1);
			Host.Frame();
		}
		Clean();
	}

	[Theory]
	[InlineData("Level04", "Boss", 4, 3f)]
	[InlineData("Map15C", "Father", 11, 2f)]
	public void LevelEndsSoonAfterItsBossDies(string scene, string enemy, int cut, float delay)
	{
		GameObject hero = Play(scene), boss = Host.Find(enemy);
		// Sets both counters, so the same line serves either boss.
		BossAI.enemyHitCount = FatherAI.enemyHitCount = 99.9f; // worn down by the fight
		hero.transform.position = boss.transform.position - new Vector3(1.2f, 0f, 0f);
		Host.TouchBegin(1, new Vector2(635f, 65f)); // a punch finishes it
		Host.Frame();
		Host.TouchEnd(1);
		// Gives the punch at most 50 frames to kill the boss.
		for (int i = 0; i < 50 && !BossAI.enemyDead && !FatherAI.enemyDead; i++) Host.Frame();
		Assert.True(BossAI.enemyDead || FatherAI.enemyDead);
		// For Level04 the delay is 3, so nothing shows after 145 frames but the scene is up by 155
		// frames, between 2.9 and 3.1 seconds after death.
		Host.Frames((int)(delay * 50) - 5);
		Assert.False(Shown(cut));
		Host.Frames(10);
		Assert.True(Shown(cut));
		Clean();
	}

	[Fact]
	public void CutSceneCoversTheLevelAndContinueBanksCoinsAndLoadsTheNextLevel()
	{
		Host.Platform = RuntimePlatform.Android;
		ConstantScript.setPoints(100);
		GameObject hero = Play("Level01");
		Health.coinCount += 20; // coins picked up in the level
		PlayerNewScript.playerMoveForward = true; // as after the level's kills
		CutScene1.showCutscene1 = true;
		Host.TouchBegin(0, new Vector2(135f, 80f)); // the stick held right
		float x = hero.transform.position.x;
		Host.Frames(30);
		// The hero holds still to 3 places while the cut scene covers the level, even with the
		// stick held.
		Assert.Equal(x, hero.transform.position.x, 3);
		Assert.Contains("texture pageOne  at 0,0 800x480", Host.DescribeScreen());
		Assert.DoesNotContain(Host.Screen, l => l.StartsWith("label \"Core") || l.StartsWith("button \"\" pause"));
		Assert.Equal(1, Count("ShowInterstitial"));
		// Progress is saved as soon as the cut scene shows, but the points stay at 100 until
		// Continue.
		Assert.Equal(1, ConstantScript.getLevelCompleted());
		Assert.Equal(100, ConstantScript.getPoints());
		Host.TouchEnd(0);
		Host.Click("continue");
		Host.Frame();
		// Continue banks the level's coins: 100 + 20 = 120.
		Assert.Equal(120, ConstantScript.getPoints());
		Assert.Contains("texture pageTwo  at 0,0 800x480", Host.DescribeScreen());
		Host.Frame();
		Assert.Equal("Level02", Application.loadedLevelName);
		// The next level reads its coin count back from the banked points.
		Assert.Equal(120, Health.coinCount);
		Clean();
	}

	[Fact]
	public void EachCutSceneRaisesProgressAndContinuesToItsScene()
	{
		Host.Platform = RuntimePlatform.Android;
		// cut scene, the scene it shows in, that scene's level, the scene Continue loads
		foreach (var (cut, scene, level, next) in new[] { (1, "Level01", 1, "Level02"), (2, "Level02", 2, "Level03"),
			(3, "Level03", 3, "Level04"), (4, "Level04", 4, "Level05"), (5, "Level05", 5, "MainMenu"), (6, "Level06", 6, "Level07"),
			(7, "Level07", 7, "Level08"), (8, "Level08", 8, "Level08a"), (9, "Level08a", 9, "Level09"), (10, "Level09", 10, "Map15C") })
		{
			// CutScene9 is raised by no script here (its camel stage is missing): raised by hand like the others
			Application.LoadLevel(scene);
			Host.Frames(2);
			Host.Log.Clear();
			ConstantScript.setLevelCompleted(0);
			Flag(cut).SetValue(null, true);
			Host.Frames(3);
			// Only cut scene 2 logs no interstitial.
			Assert.Equal(cut == 2 ? 0 : 1, Count("ShowInterstitial"));
			Assert.Equal(level, ConstantScript.getLevelCompleted());
			Health.coinCount = 10 * cut;
			Host.Click("continue");
			Host.Frame();
			Assert.Contains("texture pageTwo", Host.Screen);
			Assert.Equal(next, Application.loadedLevelName);
			Assert.Equal(10 * cut, ConstantScript.getPoints());
			// Only cut scene 5 opens a web link.
			Assert.Equal(cut == 5 ? 1 : 0, Host.Log.Count(l => l.StartsWith("OpenURL http")));
		}
		Clean();
	}

	[Fact]
	public void LastCutSceneClearsProgressAndTheMenuListsEveryLevel()
	{
		Host.Platform = RuntimePlatform.Android;
		ConstantScript.setPoints(500);
		ConstantScript.setLevelCompleted(10);
		Play("Map15C");
		CutScene11.showCutscene11 = true;
		Host.Frames(3);
		Assert.Equal(1, Count("ShowInterstitial"));
		Assert.Equal(11, ConstantScript.getLevelCompleted());
		Host.Click("continue");
		Host.Frames(3);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The last cut scene resets points and progress to 0 and marks every level done, so the
		// load menu offers all 10 levels.
		Assert.Equal(0, ConstantScript.getPoints());
		Assert.True(ConstantScript.getAllLevelsCompleted());
		Assert.Equal(0, ConstantScript.getLevelCompleted());
		Host.Click("loadgame");
		Host.Frames(3);
		Assert.Equal(10, Host.Screen.Count(l => l.StartsWith("button \"Level")));
		Clean();
	}

	[Fact]
	public void MidScreenGoesOnToTheMainMenu()
	{
		Application.LoadLevel("MidScreen");
		Host.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Clean();
	}

	[Fact]
	public void ReplayingKeepsProgressAndPointsOver9000ReadBackAs9000()
	{
		ConstantScript.setLevelCompleted(3);
		Play("Level02");
		CutScene2.showCutscene2 = true;
		Host.Frames(3);
		Host.Click("continue");
		Host.Frames(2);
		// Replaying level 2 after reaching 3 does not lower the saved progress.
		Assert.Equal(3, ConstantScript.getLevelCompleted());
		// over 9000 banked, read back as 9000 by the next level
		Health.coinCount = 9050;
		CutScene3.showCutscene3 = true;
		Host.Frames(3);
		Host.Click("continue");
		Host.Frames(2);
		Assert.Equal("Level04", Application.loadedLevelName);
		// 9050 is banked, but Level04 reads back 9000.
		Assert.Equal(9000, Health.coinCount);
		Assert.Equal(9000, ConstantScript.getPoints());
		Clean();
	}
}
