// Stand-in for Unity 4's Camera (engine not available here): perspective projection (vertical field of view, Screen aspect) looking down the transform's forward; Camera.main is the first enabled camera tagged MainCamera. Nothing is rendered.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; } = 60f;
		public float nearClipPlane { get; } = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Host.All<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's height at a distance along forward.
		float HalfHeight(float depth)
		{
			return depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up), z = Vector3.Dot(d, t.forward);
			float h = HalfHeight(z);
			return new Vector3(0.5f + x / (2f * h * Aspect), 0.5f + y / (2f * h), z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		Vector3 ViewportToWorld(Vector3 v)
		{
			Transform t = transform;
			float h = HalfHeight(v.z);
			return t.position + t.right * ((v.x - 0.5f) * 2f * h * Aspect) + t.up * ((v.y - 0.5f) * 2f * h) + t.forward * v.z;
		}

		// From the near plane, away from the camera through the point.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorld(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = (origin - transform.position).normalized;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, 0f));
		}
	}
}
