/// <summary>
/// RockThrowerEnemyAI's state: idle, or throwing rocks at the player within attackDistance.
/// </summary>
[System.Serializable]
public enum RockThrowerStatus
{
	Idle,
	Attack
}
