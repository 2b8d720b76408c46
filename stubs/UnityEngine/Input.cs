// Stand-in for Unity 4's Input, Touch, TouchPhase and KeyCode (engine not available here): the state the host feeds each frame (keys, named axes, mouse, touches); as on a phone, the first touch also acts as mouse button 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32,
		A = 97, D = 100, F = 102, G, H, K = 107, L, M, N, O, S = 115, W = 119,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal int m_FingerId, m_TapCount;
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
		public int tapCount { get { return m_TapCount; } }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static Vector3 mouse;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static Vector3 mousePosition { get { return mouse; } }

		// The value the host set, unsmoothed.
		public static float GetAxis(string axisName)
		{
			float v;
			axes.TryGetValue(axisName, out v);
			return v;
		}

		public static Touch[] touches { get { return touchList.ToArray(); } }
	}

	public static partial class Host
	{
		const int TapFrames = 25;
		const float TapDistance = 50f;
		static int s_InputFrame, s_MouseFinger = -1, s_LastTapFrame = -1000, s_LastTaps;
		static Vector2 s_LastTapPos;

		// Down this frame, held until KeyUp.
		public static void KeyDown(KeyCode key)
		{
			if (Input.held.Add(key))
				Input.down.Add(key);
		}

		public static void KeyUp(KeyCode key)
		{
			if (Input.held.Remove(key))
				Input.up.Add(key);
		}

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void MouseDown(int button, Vector2 position)
		{
			Input.mouse = position;
			KeyDown(KeyCode.Mouse0 + button);
		}

		public static void MouseUp(int button) { KeyUp(KeyCode.Mouse0 + button); }

		static int FindTouch(int fingerId)
		{
			for (int i = 0; i < Input.touchList.Count; i++)
				if (Input.touchList[i].m_FingerId == fingerId)
					return i;
			return -1;
		}

		// A touch that begins within half a second and 50 pixels of the last tap's end counts on.
		public static void TouchBegin(int fingerId, Vector2 position)
		{
			float dx = position.x - s_LastTapPos.x, dy = position.y - s_LastTapPos.y;
			bool again = s_InputFrame - s_LastTapFrame <= TapFrames && dx * dx + dy * dy <= TapDistance * TapDistance;
			Touch t = new Touch { m_FingerId = fingerId, m_Position = position, m_Phase = TouchPhase.Began, m_TapCount = again ? s_LastTaps + 1 : 1 };
			int i = FindTouch(fingerId);
			if (i >= 0)
				Input.touchList[i] = t;
			else
				Input.touchList.Add(t);
			if (s_MouseFinger < 0)
			{
				s_MouseFinger = fingerId;
				MouseDown(0, position);
			}
		}

		public static void TouchMove(int fingerId, Vector2 position)
		{
			int i = FindTouch(fingerId);
			if (i < 0)
				return;
			Touch t = Input.touchList[i];
			t.m_Position = position;
			if (t.m_Phase != TouchPhase.Began)
				t.m_Phase = TouchPhase.Moved;
			Input.touchList[i] = t;
			if (fingerId == s_MouseFinger)
				Input.mouse = position;
		}

		public static void TouchEnd(int fingerId)
		{
			int i = FindTouch(fingerId);
			if (i < 0)
				return;
			Touch t = Input.touchList[i];
			t.m_Phase = TouchPhase.Ended;
			Input.touchList[i] = t;
			s_LastTapFrame = s_InputFrame;
			s_LastTapPos = t.m_Position;
			s_LastTaps = t.m_TapCount;
			if (fingerId == s_MouseFinger)
			{
				s_MouseFinger = -1;
				MouseUp(0);
			}
		}

		static partial void InputNextFrame()
		{
			Input.down.Clear();
			Input.up.Clear();
			for (int i = Input.touchList.Count - 1; i >= 0; i--)
			{
				Touch t = Input.touchList[i];
				if (t.m_Phase == TouchPhase.Ended || t.m_Phase == TouchPhase.Canceled)
				{
					Input.touchList.RemoveAt(i);
					continue;
				}
				t.m_Phase = TouchPhase.Stationary;
				Input.touchList[i] = t;
			}
			s_InputFrame++;
		}

		static partial void ResetInput()
		{
			Input.held.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.axes.Clear();
			Input.touchList.Clear();
			Input.mouse = new Vector3(0f, 0f, 0f);
			s_InputFrame = 0;
			s_MouseFinger = -1;
			s_LastTapFrame = -1000;
			s_LastTaps = 0;
			s_LastTapPos = new Vector2(0f, 0f);
		}
	}
}
