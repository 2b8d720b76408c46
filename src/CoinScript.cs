/*
 * Spins a coin for five fixed steps, then spawns a point GUI texture at the coin's viewport
 * position, offset one unit up and right. It passes on the backgroundEnemy flag and destroys the
 * coin.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
	public int rotationSpeed = 300;
	
	public GUITexture pointPrefab;
	
	public bool backgroundEnemy = false;
	
	private int coinCounter = 0;

	// Use this for initialization
	public virtual void Awake ()
	{
		// Because this reset runs first, only a script that sets the flag after Awake makes the
		// spawned point carry it.
		this.backgroundEnemy = false;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	public virtual void FixedUpdate ()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
		transform.RotateAround(transform.position, Vector3.up, (this.rotationSpeed * Time.deltaTime));
		coinCounter++;
		if (coinCounter == 5)
		{
			coinCounter = 0;
			GUITexture point = (GUITexture)Instantiate(pointPrefab, Camera.main.WorldToViewportPoint(transform.position + new Vector3(1, 1, 0)), Quaternion.identity);
			if (backgroundEnemy == true)
			{
				((FadingScript)point.GetComponent(typeof(FadingScript))).backgroundEnemy = true;
				this.backgroundEnemy = false;
			}
			Destroy(gameObject);
		}
	}
	
	public virtual void Main ()
	{
	}
}
