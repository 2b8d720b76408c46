/*
 * Checks ConstantScript's saved values in PlayerPrefs: how points are clamped, which stored value
 * counts as all levels completed, when a level's high score is written, and that clearing empties
 * the saved data.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConstantScriptTests
{
	public ConstantScriptTests()
	{
		Host.Reset();
	}

	[Fact]
	public void PointsAreClampedAndWrittenBack()
	{
		// With the store empty after the reset, points read as 0; a write of 9500 comes back as
		// 9000 both from the getter and from the stored key.
		Assert.Equal(0, ConstantScript.getPoints());
		ConstantScript.setPoints(9500);
		Assert.Equal(9000, ConstantScript.getPoints());
		Assert.Equal(9000, PlayerPrefs.GetInt(ConstantScript.points));
	}

	[Fact]
	public void OnlyAStoredOneCountsAsAllLevelsCompleted()
	{
		Assert.False(ConstantScript.getAllLevelsCompleted());
		ConstantScript.setAllLevelsCompleted(2);
		Assert.False(ConstantScript.getAllLevelsCompleted());
		ConstantScript.setAllLevelsCompleted(1);
		Assert.True(ConstantScript.getAllLevelsCompleted());
	}

	[Fact]
	public void HighScoreIsWrittenOnlyWhenStrictlyHigherAndClearAllDataEmptiesEverything()
	{
		Host.RegisterScene("Level02", () => { });
		Application.LoadLevel("Level02");
		// The key carries the loaded scene's name, so Level02 is loaded first. A score of 0 writes
		// no key, and 40 after 50 leaves 50.
		ConstantScript.updateScore(0);
		Assert.False(PlayerPrefs.HasKey("Level02_highscore"));
		ConstantScript.updateScore(50);
		ConstantScript.updateScore(40);
		Assert.Equal(50, PlayerPrefs.GetInt("Level02_highscore"));
		ConstantScript.setLevelCompleted(3);
		ConstantScript.ClearAllData();
		Assert.Equal(0, PlayerPrefs.GetInt("Level02_highscore"));
		Assert.Equal(0, ConstantScript.getLevelCompleted());
	}
}
