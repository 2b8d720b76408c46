/// <summary>
/// The hero's gun bullets, shared as a static; PlayerNewScript uses one for each gun throw.
/// </summary>
[System.Serializable]
public class GunBulletScript
{
	public static int bulletCount = 0;
}
