using UnityEngine;

public class CollisionScript : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	/// <summary>
	/// Logs whatever this object hits. Unity sends this only when one side has a non-kinematic
	/// Rigidbody.
	/// </summary>
	public virtual void OnCollisionEnter (Collision other)
	{
		print("hit collision occurs...");
		print("player collides with " + other.gameObject.name);
	}
	
	public virtual void Main ()
	{
	}
}
