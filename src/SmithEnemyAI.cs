/// <summary>
/// Hit state of the enemies tagged "smith", shared as statics that PlayerNewScript's melee sets.
/// </summary>
[System.Serializable]
public class SmithEnemyAI
{
	public static bool enemyHit = false;
	
	public static float enemyHitCount = 0;
	
	public static bool enemyDead = false;
}
