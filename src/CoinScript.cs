using UnityEngine;

/// <summary>
/// Spins, then after five fixed steps shows a point popup and destroys itself.
/// </summary>
public class CoinScript : MonoBehaviour
{
	public int rotationSpeed = (int)300;
	
	public GUITexture pointPrefab = default(GUITexture);
	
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
		float deltaTime = Time.deltaTime;
		int speed = rotationSpeed;
		Vector3 axis = Vector3.forward;
		((Component)(Component)((Component)(Component)this).transform).transform.Rotate(axis * deltaTime * (float)speed);
		float posX = ((Component)(Component)((Component)(Component)this).transform).transform.position.x;
		float posY = ((Component)(Component)((Component)(Component)this).transform).transform.position.y;
		float posZ = ((Component)(Component)((Component)(Component)this).transform).transform.position.z;
		Vector3 pivot = new Vector3(posX, posY, posZ);
		Vector3 upAxis = Vector3.up;
		((Component)(Component)((Component)(Component)this).transform).transform.RotateAround(pivot, upAxis, (this.rotationSpeed * Time.deltaTime));
		coinCounter++;
		// Five fixed steps last 0.1 s at a 0.02 s step.
		if (coinCounter == 5)
		{
			coinCounter = 0;
			// GUITexture positions are viewport coordinates, so the world point is converted. The
			// prefab needs a FadingScript whenever backgroundEnemy is set.
			GUITexture point = (GUITexture)Instantiate(pointPrefab, Camera.main.WorldToViewportPoint(((Component)(Component)((Component)(Component)this).transform).transform.position + new Vector3((float)1, (float)1, (float)0)), Quaternion.identity);
			if (backgroundEnemy == true)
			{
				((FadingScript)(FadingScript)((Component)(Component)point).GetComponent(typeof(FadingScript))).backgroundEnemy = true;
				this.backgroundEnemy = false;
			}
			Destroy(((Component)(Component)this).gameObject);
		}
	}
	
	public virtual void Main ()
	{
	}
}
