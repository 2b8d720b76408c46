/// <summary>
/// Hit state of the standing enemy named "enemy", shared as statics: PlayerNewScript's melee sets
/// them, and a bullet on an "Enemy" adds 10 to the hit count.
/// </summary>
[System.Serializable]
public class StaticEnemyAI
{
	public static bool enemyHit = false;
	
	public static int enemyHitCount = 10;
	
	public static bool enemyDead = false;
}
