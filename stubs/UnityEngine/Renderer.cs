// Stand-in for Unity 4's Renderer and LineRenderer (engine not available here): nothing is drawn; a renderer only keeps whether it is enabled.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}
}
