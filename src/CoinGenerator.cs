using UnityEngine;

/// <summary>
/// Start and Update are empty, so these fields are only inspector data here.
/// </summary>
public class CoinGenerator : MonoBehaviour
{
	public Transform[] coins;
	
	public float pointsSpawnedUpto = 0;
	
	public float nextPointCheck = 0;

	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
