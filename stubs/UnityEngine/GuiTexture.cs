// Stand-in for Unity 4's GUITexture (engine not available here): an image placed at its transform's viewport position plus pixelInset (scale taken as zero); HitTest tests a screen point against it, and a shown one is listed on the host's screen.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		// Screen pixels, origin at the bottom left, as touches and the mouse give them.
		internal Rect ScreenRect()
		{
			Vector3 p = transform.position;
			Rect inset = pixelInset;
			return new Rect(p.x * Screen.width + inset.x, p.y * Screen.height + inset.y, inset.width, inset.height);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}
}
