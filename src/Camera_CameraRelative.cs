/*
 * Each late update, places the camera above and behind its parent at height and distance, easing
 * there with SmoothDamp. If geometry lies between the target and that spot, it jumps to the hit
 * point, pulled back toward the target by cameraCollisionTolerance.
 */
using UnityEngine;

public class Camera_CameraRelative : MonoBehaviour
{
	public float height = 0;
	
	public float distance = 0;
	
	public float damping = 0;
	
	public float cameraCollisionTolerance = 0;
	
	public Transform target;
	
	private float yVelocity;
	
	private float zVelocity;
	
	private Transform t;

	// Use this for initialization
	public virtual void Awake ()
	{
		this.t = transform;
	}
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		float targetHeight = height;
		float targetDistance = (distance * -1);
		Vector3 desiredPos = this.t.parent.TransformPoint(new Vector3(0, targetHeight, targetDistance));
		// -257 clears only bit 8, so the linecast ignores layer 8 and can hit every other layer.
		int layerMask = -257;
		RaycastHit hit = default(RaycastHit);
		bool blocked = Physics.Linecast(this.target.position, desiredPos, out hit, layerMask);
		if (blocked == true)
		{
			this.t.position = (hit.point + (this.target.position - hit.point).normalized * cameraCollisionTolerance);
		}
		else
		{
			this.t.localPosition = new Vector3(0, Mathf.SmoothDamp(this.t.localPosition.y, targetHeight, ref yVelocity, damping), Mathf.SmoothDamp(this.t.localPosition.z, targetDistance, ref zVelocity, damping));
		}
	}

	public virtual void Main ()
	{
	}
}
