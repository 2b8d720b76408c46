/*
 * Moves this object toward the target along its facing direction through a CharacterController,
 * with speed rising and falling by 2 per frame.
 */
using UnityEngine;

public class CameraFollow1Script : MonoBehaviour
{
	public GameObject target;
	
	public float maxDist = 20f;
	
	public float minDist = 10f;
	
	public float speed = 6f;
	
	private float acc;

	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		// At rest the stop distance is maxDist and once moving it is minDist, so with the defaults
		// motion starts beyond 20 units and keeps going until within 10.
		int stopDist = 0;
		if (acc == 0)
		{
			stopDist = (int)maxDist;
		}
		else
		{
			stopDist = (int)minDist;
		}
		this.transform.LookAt(this.target.transform);
		float dist = Vector3.Distance(this.transform.position, this.target.transform.position);
		if (!(dist <= stopDist))
		{
			acc = Mathf.Min(acc + 2, this.speed);
		}
		else
		{
			acc = Mathf.Max(acc - 2, 0);
		}
		if (!(acc <= 0))
		{
			Vector3 move = transform.TransformDirection(new Vector3(0, 0, (this.acc * Time.deltaTime)));
			CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
			controller.Move(move);
		}
	}
	
	public virtual void Main ()
	{
	}
}
