/// <summary>
/// NeutralBot's state: idle, or scared and running from the player.
/// </summary>
[System.Serializable]
public enum AIStatusN
{
	Idle,
	Scared
}
