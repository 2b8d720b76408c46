using UnityEngine;

/// <summary>
/// Pivot placed at target plus offset, turned by joystick and mouse, with pitch held between the
/// rotationLimit bounds.
/// </summary>
public class CameraPivot_CameraRelative : MonoBehaviour
{
	public Transform target = default(Transform);
	
	public Vector3 offset = default(Vector3);
	
	public float touchHorizontalRotationSpeed = (float)0;
	
	public float touchVerticalRotationSpeed = (float)0;
	
	public float mouseHorizontalRotationSpeed = (float)0;
	
	public float mouseVerticalRotationSpeed = (float)0;
	
	public Vector2 rotationLimit = default(Vector2);
	
	public bool invertY = false;
	
	public bool mouseEnabled = false;
	
	public Joystick cameraJoystick = default(Joystick);
	
	private Quaternion upperRotationLimit = default(Quaternion);
	
	private Quaternion lowerRotationLimit = default(Quaternion);
	
	private float rotationRange = (float)0;
	
	private Transform t = default(Transform);
	
	private Rect validRect = default(Rect);

	// Use this for initialization
	public virtual void Awake ()
	{
		this.t = ((Component)(Component)((Component)(Component)this).transform).transform;
		// Limits are relative to the starting local rotation, so the scene's initial pitch is the
		// reference. x is the upper bound and y the lower.
		this.lowerRotationLimit = (((Transform)this.t).localRotation * Quaternion.AngleAxis(this.rotationLimit.y, Vector3.right));
		this.upperRotationLimit = (((Transform)this.t).localRotation * Quaternion.AngleAxis(this.rotationLimit.x, Vector3.right));
		// For example, x = 60 and y = -30 give a range of 90 degrees.
		this.rotationRange = (this.rotationLimit.x - this.rotationLimit.y);
		// Widths of exactly 960 or 640 double the 194-pixel band. A 640-high screen then keeps 640
		// - 388 = 252 pixels.
		float scale = ((Screen.width == 960 || Screen.width == 640) ? ((float)2) : (float)1);
		float validHeight = (Screen.height - 194 * scale);
		Rect rect = default(Rect);
		rect.x = (float)0;
		rect.y = (float)0;
		rect.width = (float)Screen.width;
		rect.height = validHeight;
		// Presses count only in the top validHeight pixels, so the band at the bottom never turns
		// the camera.
		this.validRect = rect;
	}
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		((Transform)this.t).position = (((Transform)this.target).position + this.offset);
		// Yaw turns in world space and pitch in local space, so the two never mix into roll.
		if ((bool)(Object)this.cameraJoystick)
		{
			Vector3 axis = ((Joystick)this.cameraJoystick).GetAxis();
			((Transform)this.t).Rotate((float)0, (((Vector3)axis).x * touchHorizontalRotationSpeed * Time.deltaTime), (float)0, Space.World);
			((Transform)this.t).Rotate(((!invertY) ? ((float)1) : ((float)- 1)) * (((Vector3)axis).y * touchVerticalRotationSpeed * Time.deltaTime), (float)0, (float)0);
		}
		if (mouseEnabled == true && this.TouchIsValid())
		{
			((Transform)this.t).Rotate((float)0, (Input.GetAxis("Mouse X") * mouseHorizontalRotationSpeed * Time.deltaTime), (float)0, Space.World);
			((Transform)this.t).Rotate(((!invertY) ? ((float)1) : ((float)- 1)) * (Input.GetAxis("Mouse Y") * mouseVerticalRotationSpeed * Time.deltaTime), (float)0, (float)0);
		}
		this.LimitRotation();
	}
	
	/// <summary>
	/// Returns true while button 0 is idle. While it is pressed, held or released, it returns true
	/// only if the pointer is inside validRect.
	/// </summary>
	public virtual bool TouchIsValid ()
	{
		bool pressed = Input.GetMouseButtonDown(0);
		if (!pressed)
		{
			pressed = Input.GetMouseButton(0);
		}
		if (!pressed)
		{
			pressed = Input.GetMouseButtonUp(0);
		}
		bool valid = !pressed;
		if (!valid)
		{
			// Mouse y counts from the bottom, so it is flipped to match the top-left origin of
			// validRect.
			Vector2 touchPos = new Vector2(((Vector3)Input.mousePosition).x, (Screen.height - ((Vector3)Input.mousePosition).y));
			valid = ((Rect)this.validRect).Contains(touchPos);
		}
		return valid;
	}
	
	public virtual void LimitRotation ()
	{
		Quaternion xRotation = Quaternion.AngleAxis(((Quaternion)((Transform)this.t).localRotation).eulerAngles.x, Vector3.right);
		float lowerAngle = Quaternion.Angle(xRotation, this.lowerRotationLimit);
		float upperAngle = Quaternion.Angle(xRotation, this.upperRotationLimit);
		// A pitch farther than the range from either limit is outside the allowed arc, so it snaps
		// to the nearer limit.
		if (lowerAngle > rotationRange || !(upperAngle <= rotationRange))
		{
			Vector3 euler = ((Quaternion)((Transform)this.t).localRotation).eulerAngles;
			euler.x = ((lowerAngle <= upperAngle) ? ((float)((Quaternion)this.lowerRotationLimit).eulerAngles.x) : ((float)((Quaternion)this.upperRotationLimit).eulerAngles.x));
			// Zero roll keeps the pivot level after the snap.
			euler.z = 0;
			((Transform)this.t).localEulerAngles = euler;
		}
	}
	
	public virtual void Main ()
	{
	}
}
