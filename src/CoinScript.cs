using System;

/// <summary>
/// Spins, then after five fixed steps shows a point popup and destroys itself.
/// </summary>
public class CoinScript : UnityEngine.MonoBehaviour
{
	public int rotationSpeed = (int)300;
	
	public UnityEngine.GUITexture pointPrefab = default(UnityEngine.GUITexture);
	
	public bool backgroundEnemy = false;
	
	private int coinCounter = (int)0;

	// Use this for initialization
	public virtual void Awake ()
	{
		// It is cleared on wake, so backgroundEnemy must be set after Awake to reach the popup.
		this.backgroundEnemy = false;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	public virtual void FixedUpdate ()
	{
		// Inside FixedUpdate, deltaTime returns the fixed step.
		float deltaTime = UnityEngine.Time.deltaTime;
		int speed = rotationSpeed;
		UnityEngine.Vector3 axis = UnityEngine.Vector3.forward;
		((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.Rotate(axis * deltaTime * (float)speed);
		float posX = ((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.position.x;
		float posY = ((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.position.y;
		float posZ = ((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.position.z;
		UnityEngine.Vector3 pivot = new UnityEngine.Vector3(posX, posY, posZ);
		UnityEngine.Vector3 upAxis = UnityEngine.Vector3.up;
		((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.RotateAround(pivot, upAxis, (this.rotationSpeed * UnityEngine.Time.deltaTime));
		coinCounter++;
		// Five fixed steps last 0.1 s at a 0.02 s step.
		if (coinCounter == 5)
		{
			coinCounter = 0;
			// GUITexture positions are viewport coordinates, so the world point is converted. The
			// prefab needs a FadingScript whenever backgroundEnemy is set.
			UnityEngine.GUITexture point = (UnityEngine.GUITexture)UnityEngine.Object.Instantiate(pointPrefab, UnityEngine.Camera.main.WorldToViewportPoint(((UnityEngine.Component)(UnityEngine.Component)((UnityEngine.Component)(UnityEngine.Component)this).transform).transform.position + new UnityEngine.Vector3((float)1, (float)1, (float)0)), UnityEngine.Quaternion.identity);
			if (backgroundEnemy == true)
			{
				((FadingScript)(FadingScript)((UnityEngine.Component)(UnityEngine.Component)point).GetComponent(typeof(FadingScript))).backgroundEnemy = true;
				this.backgroundEnemy = false;
			}
			UnityEngine.Object.Destroy(((UnityEngine.Component)(UnityEngine.Component)this).gameObject);
		}
	}
	
	public virtual void Main ()
	{
	}
}
