// Stand-in for the third-party save-game serializer's SmoothVector3 (not available here): three
// floats that convert to a Vector3.
public struct SmoothVector3
{
	public float x;
	public float y;
	public float z;

	public SmoothVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static implicit operator UnityEngine.Vector3(SmoothVector3 v)
	{
		return new UnityEngine.Vector3(v.x, v.y, v.z);
	}
}
