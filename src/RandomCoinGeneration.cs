/// <summary>
/// Oil collected on the level, shared as a static that the level-5 HUD shows.
/// </summary>
[System.Serializable]
public class RandomCoinGeneration
{
	public static int oilCollected = 0;
}
