/// <summary>
/// BackgroundEnemyAI's state: idle, or attacking the player within attackDistance.
/// </summary>
[System.Serializable]
public enum EnemyAIStatusB
{
	Idle,
	Attack
}
