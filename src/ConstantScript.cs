/*
 * Holds shared game constants and static helpers that read and write saved progress through
 * PlayerPrefs under fixed key names. Saved values are points, highest completed level, oil, an
 * all-levels flag and a high score for each scene.
 */
using UnityEngine;

public class ConstantScript : MonoBehaviour
{
	//Constant Texts
	[System.NonSerialized]
	public const string gameName = "SaudiArabiaWithLove";
	
	[System.NonSerialized]
	public const int numOfLevels = 9;
	
	[System.NonSerialized]
	public const int playerMaxHealth = 100;
	
	[System.NonSerialized]
	public const int BossMaxHealth = 100;
	
	[System.NonSerialized]
	public const float playerSpeed = 2;
	
	//End of Constants
	//Animation Texts
	[System.NonSerialized]
	//General Animations
	public const string idleAnimation = "idle";
	
	[System.NonSerialized]
	public const string walkAnimation = "walk";
	
	[System.NonSerialized]
	public const string runAnimation = "run";
	
	[System.NonSerialized]
	public const string ghotraAnimation = "ghotra";
	
	[System.NonSerialized]
	//Attacking Animations
	public const string punchAnimation = "punch";
	
	[System.NonSerialized]
	public const string kickAnimation = "kick";
	
	/// <summary>
	/// Runtime flag kept in memory only; getAllLevelsCompleted reads the saved key instead.
	/// </summary>
	[System.NonSerialized]
	public static bool allLevelsCompleted = false;

	[System.NonSerialized]
	public const string points = "SAWL_Points";
	
	[System.NonSerialized]
	public const string levels = "SAWL_Levels";
	
	[System.NonSerialized]
	public const string oils = "SAWL_Oils";
	
	[System.NonSerialized]
	public const string allLevels = "SAWL_allLevelsCompleted";
	
	public static void setPoints (int point)
	{
		PlayerPrefs.SetInt(ConstantScript.points, point);
	}
	
	/// <summary>
	/// Stored points above 9000 are clamped to 9000 and written back, so the cap applies on read,
	/// not in setPoints; a missing key reads as 0.
	/// </summary>
	public static int getPoints ()
	{
		int storedPoints = PlayerPrefs.GetInt(ConstantScript.points);
		if (storedPoints > 9000)
		{
			storedPoints = 9000;
			ConstantScript.setPoints(9000);
		}
		return storedPoints;
	}
	
	public static void setLevelCompleted (int level)
	{
		PlayerPrefs.SetInt(ConstantScript.levels, level);
	}
	
	public static int getLevelCompleted ()
	{
		return PlayerPrefs.GetInt(ConstantScript.levels);
	}
	
	public static void setOil (int oil)
	{
		PlayerPrefs.SetInt(ConstantScript.oils, oil);
	}
	
	public static int getOil ()
	{
		return PlayerPrefs.GetInt(ConstantScript.oils);
	}
	
	public static void ClearAllData ()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Stores an int; getAllLevelsCompleted treats only 1 as completed, so pass 1 to mark it and
	/// any other value to clear it.
	/// </summary>
	public static void setAllLevelsCompleted (int levelCompleted)
	{
		PlayerPrefs.SetInt(ConstantScript.allLevels, levelCompleted);
	}
	
	public static bool getAllLevelsCompleted ()
	{
		return PlayerPrefs.GetInt(ConstantScript.allLevels) == 1;
	}
	
	/// <summary>
	/// High scores are keyed by the loaded scene name plus _highscore and only rise: with 120
	/// stored, passing 100 keeps 120.
	/// </summary>
	public static void updateScore (int currentScore)
	{
		int highscore = PlayerPrefs.GetInt(Application.loadedLevelName + "_highscore");
		if (currentScore <= highscore)
		{
			return;
		}
		PlayerPrefs.SetInt(Application.loadedLevelName + "_highscore", currentScore);
	}
	
	public virtual void Main ()
	{
	}
}
