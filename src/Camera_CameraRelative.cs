/// <summary>
/// Camera under the pivot that sits behind and above its parent, pulled in when something blocks
/// the line to the target.
/// </summary>
public class Camera_CameraRelative : UnityEngine.MonoBehaviour
{
	public float height = (float)0;
	
	public float distance = (float)0;
	
	public float damping = (float)0;
	
	public float cameraCollisionTolerance = (float)0;
	
	public UnityEngine.Transform target = default(UnityEngine.Transform);
	
	private float yVelocity;
	
	private float zVelocity;
	
	private UnityEngine.Transform t = default(UnityEngine.Transform);

	// Use this for initialization
	public virtual void Awake ()
	{
		this.t = ((UnityEngine.Transform)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform;
	}
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		int offsetX = 0;
		float targetHeight = height;
		float targetDistance = (distance * -1);
		// Needs a parent transform. Distance is negated so the camera sits behind the parent.
		UnityEngine.Vector3 desiredPos = ((UnityEngine.Transform)((UnityEngine.Transform)this.t).parent).TransformPoint(new UnityEngine.Vector3(offsetX, targetHeight, targetDistance));
		// -257 is ~256, so every layer except layer 8 can block the view.
		int layerMask = -257;
		UnityEngine.RaycastHit hit = (UnityEngine.RaycastHit)default(UnityEngine.RaycastHit);
		bool blocked = UnityEngine.Physics.Linecast(((UnityEngine.Transform)this.target).position, desiredPos, out hit, layerMask);
		// When blocked, it jumps without damping to the hit point, moved cameraCollisionTolerance
		// toward the target.
		if (blocked == true)
		{
			((UnityEngine.Transform)this.t).position = (((UnityEngine.RaycastHit)hit).point + (((UnityEngine.Transform)this.target).position - ((UnityEngine.RaycastHit)hit).point).normalized * cameraCollisionTolerance);
		}
		else
		{
			((UnityEngine.Transform)this.t).localPosition = new UnityEngine.Vector3((float)0, UnityEngine.Mathf.SmoothDamp(((UnityEngine.Transform)this.t).localPosition.y, targetHeight, ref yVelocity, damping), UnityEngine.Mathf.SmoothDamp(((UnityEngine.Transform)this.t).localPosition.z, targetDistance, ref zVelocity, damping));
		}
	}

	public virtual void Main ()
	{
	}
}
