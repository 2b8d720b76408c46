/*
 * Keeps this object 0.75 units to the right of the target on x every physics step, leaving y and z
 * unchanged.
 */
using UnityEngine;

[System.Serializable]
public class FollowOnX : MonoBehaviour{
	
	public GameObject target;
	private float targetY;

    public virtual void FixedUpdate()
	{
		Vector3 position = transform.position;
		position.x = target.transform.position.x + 0.75f;
		transform.position = position;
        // Records the target's height plus 2 only while PlayerNewScript.grounded is true.
        if (PlayerNewScript.grounded)
            targetY = target.transform.position.y + 2;
    }

    public virtual void Main()
    {
    }
}
