/// <summary>
/// Hit state of the standing enemy named "enemy2", shared as statics that PlayerNewScript's melee
/// sets.
/// </summary>
[System.Serializable]
public class StaticEnemyAI2
{
	public static bool enemyHit = false;
	
	public static int enemyHitCount = 10;
	
	public static bool enemyDead = false;
}
