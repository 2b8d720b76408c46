using System;

/// <summary>
/// Pivot placed at target plus offset, turned by joystick and mouse, with pitch held between the
/// rotationLimit bounds.
/// </summary>
public class CameraPivot_CameraRelative : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target = default(UnityEngine.Transform);
	
	public UnityEngine.Vector3 offset = default(UnityEngine.Vector3);
	
	public float touchHorizontalRotationSpeed = (float)0;
	
	public float touchVerticalRotationSpeed = (float)0;
	
	public float mouseHorizontalRotationSpeed = (float)0;
	
	public float mouseVerticalRotationSpeed = (float)0;
	
	public UnityEngine.Vector2 rotationLimit = default(UnityEngine.Vector2);
	
	public bool invertY = false;
	
	public bool mouseEnabled = false;
	
	public Joystick cameraJoystick = default(Joystick);
	
	private UnityEngine.Quaternion upperRotationLimit = default(UnityEngine.Quaternion);
	
	private UnityEngine.Quaternion lowerRotationLimit = default(UnityEngine.Quaternion);
	
	private float rotationRange = (float)0;
	
	private UnityEngine.Transform t = default(UnityEngine.Transform);
	
	private UnityEngine.Rect validRect = default(UnityEngine.Rect);

	// Use this for initialization
	public virtual void Awake ()
	{
		this.t = ((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform;
		// Limits are relative to the starting local rotation, so the scene's initial pitch is the
		// reference. x is the upper bound and y the lower.
		this.lowerRotationLimit = (((UnityEngine.Transform)this.t).localRotation * UnityEngine.Quaternion.AngleAxis(this.rotationLimit.y, UnityEngine.Vector3.right));
		this.upperRotationLimit = (((UnityEngine.Transform)this.t).localRotation * UnityEngine.Quaternion.AngleAxis(this.rotationLimit.x, UnityEngine.Vector3.right));
		// For example, x = 60 and y = -30 give a range of 90 degrees.
		this.rotationRange = (this.rotationLimit.x - this.rotationLimit.y);
		// Widths of exactly 960 or 640 double the 194-pixel band. A 640-high screen then keeps 640
		// - 388 = 252 pixels.
		float scale = ((UnityEngine.Screen.width == 960 || UnityEngine.Screen.width == 640) ? ((float)2) : (float)1);
		float validHeight = (UnityEngine.Screen.height - 194 * scale);
		UnityEngine.Rect rect = default(UnityEngine.Rect);
		rect.x = (float)0;
		rect.y = (float)0;
		rect.width = (float)UnityEngine.Screen.width;
		rect.height = validHeight;
		// Presses count only in the top validHeight pixels, so the band at the bottom never turns
		// the camera.
		this.validRect = rect;
	}
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		((UnityEngine.Transform)this.t).position = (((UnityEngine.Transform)this.target).position + this.offset);
		// Yaw turns in world space and pitch in local space, so the two never mix into roll.
		if ((bool)(UnityEngine.Object)this.cameraJoystick)
		{
			UnityEngine.Vector3 axis = ((Joystick)this.cameraJoystick).GetAxis();
			((UnityEngine.Transform)this.t).Rotate((float)0, (((UnityEngine.Vector3)axis).x * touchHorizontalRotationSpeed * UnityEngine.Time.deltaTime), (float)0, UnityEngine.Space.World);
			((UnityEngine.Transform)this.t).Rotate(((!invertY) ? ((float)1) : ((float)- 1)) * (((UnityEngine.Vector3)axis).y * touchVerticalRotationSpeed * UnityEngine.Time.deltaTime), (float)0, (float)0);
		}
		if (mouseEnabled == true && this.TouchIsValid())
		{
			((UnityEngine.Transform)this.t).Rotate((float)0, (UnityEngine.Input.GetAxis("Mouse X") * mouseHorizontalRotationSpeed * UnityEngine.Time.deltaTime), (float)0, UnityEngine.Space.World);
			((UnityEngine.Transform)this.t).Rotate(((!invertY) ? ((float)1) : ((float)- 1)) * (UnityEngine.Input.GetAxis("Mouse Y") * mouseVerticalRotationSpeed * UnityEngine.Time.deltaTime), (float)0, (float)0);
		}
		this.LimitRotation();
	}
	
	/// <summary>
	/// Returns true while button 0 is idle. While it is pressed, held or released, it returns true
	/// only if the pointer is inside validRect.
	/// </summary>
	public virtual bool TouchIsValid ()
	{
		bool pressed = UnityEngine.Input.GetMouseButtonDown(0);
		if (!pressed)
		{
			pressed = UnityEngine.Input.GetMouseButton(0);
		}
		if (!pressed)
		{
			pressed = UnityEngine.Input.GetMouseButtonUp(0);
		}
		bool valid = !pressed;
		if (!valid)
		{
			// Mouse y counts from the bottom, so it is flipped to match the top-left origin of
			// validRect.
			UnityEngine.Vector2 touchPos = new UnityEngine.Vector2(((UnityEngine.Vector3)UnityEngine.Input.mousePosition).x, (UnityEngine.Screen.height - ((UnityEngine.Vector3)UnityEngine.Input.mousePosition).y));
			valid = ((UnityEngine.Rect)this.validRect).Contains(touchPos);
		}
		return valid;
	}
	
	public virtual void LimitRotation ()
	{
		UnityEngine.Quaternion xRotation = UnityEngine.Quaternion.AngleAxis(((UnityEngine.Quaternion)((UnityEngine.Transform)this.t).localRotation).eulerAngles.x, UnityEngine.Vector3.right);
		float lowerAngle = UnityEngine.Quaternion.Angle(xRotation, this.lowerRotationLimit);
		float upperAngle = UnityEngine.Quaternion.Angle(xRotation, this.upperRotationLimit);
		// A pitch farther than the range from either limit is outside the allowed arc, so it snaps
		// to the nearer limit.
		if (lowerAngle > rotationRange || !(upperAngle <= rotationRange))
		{
			UnityEngine.Vector3 euler = ((UnityEngine.Quaternion)((UnityEngine.Transform)this.t).localRotation).eulerAngles;
			euler.x = ((lowerAngle <= upperAngle) ? ((float)((UnityEngine.Quaternion)this.lowerRotationLimit).eulerAngles.x) : ((float)((UnityEngine.Quaternion)this.upperRotationLimit).eulerAngles.x));
			// Zero roll keeps the pivot level after the snap.
			euler.z = 0;
			((UnityEngine.Transform)this.t).localEulerAngles = euler;
		}
	}
	
	public virtual void Main ()
	{
	}
}
