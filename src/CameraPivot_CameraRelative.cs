/*
 * Keeps a pivot at the target plus offset each late update and turns it from joystick axes and,
 * when enabled, from the mouse, then clamps its pitch between two limits fixed in Awake. Yaw turns
 * around world up and pitch around the local x axis, so the two stay separate. Mouse input counts
 * when the left button is not involved, or when the pointer lies inside validRect, the screen area
 * above a bottom strip.
 */
using UnityEngine;

public class CameraPivot_CameraRelative : MonoBehaviour
{
	public Transform target;
	
	public Vector3 offset;
	
	public float touchHorizontalRotationSpeed = 0;
	
	public float touchVerticalRotationSpeed = 0;
	
	public float mouseHorizontalRotationSpeed = 0;
	
	public float mouseVerticalRotationSpeed = 0;
	
	public Vector2 rotationLimit;
	
	public bool invertY = false;
	
	public bool mouseEnabled = false;
	
	public Joystick cameraJoystick;
	
	private Quaternion upperRotationLimit;
	
	private Quaternion lowerRotationLimit;
	
	private float rotationRange = 0;
	
	private Transform t;
	
	private Rect validRect;

	// Use this for initialization
	public virtual void Awake ()
	{
		this.t = transform;
		// Limits are built from the starting local rotation, so rotationLimit.x and .y are pitch
		// offsets in degrees from the scene pose; rotationRange is their gap, e.g. x 30 and y -20
		// give 50.
		this.lowerRotationLimit = (this.t.localRotation * Quaternion.AngleAxis(this.rotationLimit.y, Vector3.right));
		this.upperRotationLimit = (this.t.localRotation * Quaternion.AngleAxis(this.rotationLimit.x, Vector3.right));
		this.rotationRange = (this.rotationLimit.x - this.rotationLimit.y);
		// At 960 or 640 pixels wide the bottom strip doubles from 194 to 388 pixels.
		float scale = ((Screen.width == 960 || Screen.width == 640) ? 2f : 1f);
		float validHeight = (Screen.height - 194 * scale);
		this.validRect = new Rect(0, 0, Screen.width, validHeight);
	}
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		this.t.position = (this.target.position + this.offset);
		if (this.cameraJoystick)
		{
			Vector3 axis = this.cameraJoystick.GetAxis();
			this.t.Rotate(0, (axis.x * touchHorizontalRotationSpeed * Time.deltaTime), 0, Space.World);
			this.t.Rotate(((!invertY) ? 1f : -1f) * (axis.y * touchVerticalRotationSpeed * Time.deltaTime), 0, 0);
		}
		if (mouseEnabled == true && this.TouchIsValid())
		{
			this.t.Rotate(0, (Input.GetAxis("Mouse X") * mouseHorizontalRotationSpeed * Time.deltaTime), 0, Space.World);
			this.t.Rotate(((!invertY) ? 1f : -1f) * (Input.GetAxis("Mouse Y") * mouseVerticalRotationSpeed * Time.deltaTime), 0, 0);
		}
		this.LimitRotation();
	}
	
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
			// Mouse y is flipped to match validRect, whose origin is the top-left of the screen.
			Vector2 touchPos = new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y));
			valid = this.validRect.Contains(touchPos);
		}
		return valid;
	}
	
	public virtual void LimitRotation ()
	{
		Quaternion xRotation = Quaternion.AngleAxis(this.t.localRotation.eulerAngles.x, Vector3.right);
		float lowerAngle = Quaternion.Angle(xRotation, this.lowerRotationLimit);
		float upperAngle = Quaternion.Angle(xRotation, this.upperRotationLimit);
		// Pitch counts as out of range once it is farther than rotationRange from either limit; it
		// then snaps to the nearer limit and roll is zeroed.
		if (lowerAngle > rotationRange || !(upperAngle <= rotationRange))
		{
			Vector3 euler = this.t.localRotation.eulerAngles;
			euler.x = ((lowerAngle <= upperAngle) ? this.lowerRotationLimit.eulerAngles.x : this.upperRotationLimit.eulerAngles.x);
			euler.z = 0;
			this.t.localEulerAngles = euler;
		}
	}
	
	public virtual void Main ()
	{
	}
}
