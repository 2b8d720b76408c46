/// <summary>
/// EnemyAI1's state: idle, or throwing at the player within attackDistance.
/// </summary>
[System.Serializable]
public enum EnemyAIStatus
{
	Idle,
	Attack
}
