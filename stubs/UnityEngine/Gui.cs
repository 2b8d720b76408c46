// Stand-in for Unity 4's immediate-mode GUI (GUI, GUILayout; engine not available here): each OnGUI pass records what it draws as the frame's screen; the host clicks buttons, types into text areas and sets sliders through Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		static GUISkin s_Skin, s_DefaultSkin;
		static readonly Stack<Vector2> s_Origins = new Stack<Vector2>();
		static float s_X, s_Y;
		static readonly Stack<Rect> s_Clips = new Stack<Rect>(); // groups clip what is drawn inside them

		public static GUISkin skin
		{
			get { return s_Skin ?? (s_DefaultSkin ?? (s_DefaultSkin = new GUISkin { name = "default" })); }
			set { s_Skin = value; }
		}
		/// <summary>
		/// The matrix is kept but never applied by Place. So, unlike in Unity, setting it neither
		/// scales nor moves what is drawn.
		/// </summary>
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void BeginPass()
		{
			s_Skin = null;
			matrix = Matrix4x4.identity;
			s_Origins.Clear();
			s_Clips.Clear();
			s_X = s_Y = 0;
		}

		internal static Rect Place(Rect r)
		{
			Rect p = new Rect(r.x + s_X, r.y + s_Y, r.width, r.height);
			if (s_Clips.Count == 0 || r.width < 0)
				return p;
			Rect c = s_Clips.Peek();
			float x = Math.Max(p.x, c.x), y = Math.Max(p.y, c.y);
			return new Rect(x, y, Math.Max(0f, Math.Min(p.xMax, c.xMax) - x), Math.Max(0f, Math.Min(p.yMax, c.yMax) - y));
		}

		static void Push(Rect r)
		{
			s_Origins.Push(new Vector2(s_X, s_Y));
			s_X += r.x;
			s_Y += r.y;
		}

		static void Pop()
		{
			if (s_Origins.Count == 0)
				return;
			Vector2 o = s_Origins.Pop();
			s_X = o.x;
			s_Y = o.y;
		}

		/// <summary>
		/// Unity calls the window function in its own later pass and returns the rect as moved by
		/// dragging. Here func runs at once and the rect comes back unchanged.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Host.GuiDraw("window " + Host.Quote(text), Place(clientRect));
			Push(clientRect);
			func(id);
			Pop();
			return clientRect;
		}

		public static void BeginGroup(Rect position) { s_Clips.Push(Place(position)); Push(position); }
		public static void EndGroup() { if (s_Clips.Count > 0) s_Clips.Pop(); Pop(); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, Texture image) { Label(position, image, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.GuiDraw("label " + Host.Shown(text, null, style), Place(position)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Host.GuiDraw("label " + Host.Shown(null, image, style), Place(position)); }

		public static void Box(Rect position, string text) { Host.GuiDraw("box " + Host.Shown(text, null, skin.box), Place(position)); }

		/// <summary>
		/// There is no mouse here. A button reads as pressed only when the host's Click names its
		/// text, its image, or (with neither) its style.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Host.GuiButton(text, null, style, Place(position), true); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Host.GuiButton(null, image, style, Place(position), true); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		/// <summary>
		/// scaleMode is ignored; only the texture's name and its placed rect are recorded.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image != null)
				Host.GuiDraw("texture " + image.name, Place(position));
		}
	}

	public static class GUILayout
	{
		static readonly Rect NoRect = new Rect(0, 0, -1, -1);

		/// <summary>
		/// Options are ignored, so Width and Height size nothing. GUILayout controls get no rect at
		/// all, unlike with Unity's automatic layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { Label(text, GUI.skin.label, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Host.GuiDraw("label " + Host.Shown(text, null, style), NoRect); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { Host.GuiDraw("label " + Host.Shown(null, image, style), NoRect); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Host.GuiButton(text, null, GUI.skin.button, NoRect, false); }

		public static string TextArea(string text, int maxLength, params GUILayoutOption[] options) { return Host.GuiText("textarea", text, maxLength); }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			float v = Host.GuiTakeSlide(value);
			if (v != value)
				v = Math.Max(Math.Min(leftValue, rightValue), Math.Min(Math.Max(leftValue, rightValue), v));
			Host.GuiDraw("slider " + v.ToString(CultureInfo.InvariantCulture), NoRect);
			return v;
		}

		/// <summary>
		/// Space and the Begin/End calls do nothing here. In Unity they arrange the automatic
		/// layout.
		/// </summary>
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}

	public static partial class Host
	{
		static List<string> s_Screen = new List<string>(), s_ScreenRects = new List<string>();
		static List<string> s_Drawing = new List<string>(), s_DrawingRects = new List<string>();
		static readonly List<string> s_Clicks = new List<string>();
		static string s_Typed;
		static float? s_Slide;

		// What the last complete frame drew: shown GUITextures first (they lie under OnGUI), then
		// the OnGUI passes' controls in the order drawn.
		public static IReadOnlyList<string> Screen { get { return s_Screen; } }

		public static void Click(string nameOrText) { s_Clicks.Add(nameOrText); }
		public static void TypeText(string text) { s_Typed = text; }
		public static void Slide(float value) { s_Slide = value; }

		public static string DescribeScreen()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s_Screen.Count; i++)
			{
				sb.Append(s_Screen[i]);
				if (s_ScreenRects[i] != null)
					sb.Append("  at ").Append(s_ScreenRects[i]);
				sb.Append('\n');
			}
			return sb.ToString();
		}

		internal static string Quote(string text) { return "\"" + text + "\""; }

		// A control's text, else its image's name, else (no text) its style's name.
		internal static string Shown(string text, Texture image, GUIStyle style)
		{
			if (image != null)
				return image.name;
			if (!string.IsNullOrEmpty(text))
				return Quote(text);
			if (style != null && !string.IsNullOrEmpty(style.name))
				return Quote("") + " " + style.name;
			return Quote("");
		}

		static string Format(Rect r)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#} {2:0.#}x{3:0.#}", r.x, r.y, r.width, r.height);
		}

		internal static void GuiDraw(string line, Rect position)
		{
			s_Drawing.Add(line);
			s_DrawingRects.Add(position.width < 0 ? null : Format(position));
		}

		internal static bool GuiButton(string text, Texture image, GUIStyle style, Rect position, bool placed)
		{
			GuiDraw("button " + Shown(text, image, style), placed ? position : new Rect(0, 0, -1, -1));
			for (int i = 0; i < s_Clicks.Count; i++)
			{
				string c = s_Clicks[i];
				bool hit = (!string.IsNullOrEmpty(text) && c == text)
					|| (image != null && c == image.name)
					|| (string.IsNullOrEmpty(text) && image == null && style != null && !string.IsNullOrEmpty(style.name) && c == style.name);
				if (hit)
				{
					s_Clicks.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		internal static string GuiText(string kind, string text, int maxLength)
		{
			if (s_Typed != null)
			{
				text = s_Typed;
				s_Typed = null;
				if (maxLength >= 0 && text.Length > maxLength)
					text = text.Substring(0, maxLength);
			}
			GuiDraw(kind + " " + Quote(text), new Rect(0, 0, -1, -1));
			return text;
		}

		internal static float GuiTakeSlide(float value)
		{
			if (s_Slide == null)
				return value;
			float v = s_Slide.Value;
			s_Slide = null;
			return v;
		}

		static partial void GuiBegin()
		{
			s_Drawing = new List<string>();
			s_DrawingRects = new List<string>();
			GUI.BeginPass();
		}

		static partial void GuiEnd()
		{
			List<string> lines = new List<string>(), rects = new List<string>();
			foreach (GUITexture g in All<GUITexture>())
			{
				if (!g.enabled)
					continue;
				lines.Add("guitexture " + (g.texture != null ? g.texture.name : g.gameObject.name));
				rects.Add(Format(g.ScreenRect()) + " from the bottom");
			}
			lines.AddRange(s_Drawing);
			rects.AddRange(s_DrawingRects);
			s_Screen = lines;
			s_ScreenRects = rects;
			s_Drawing = new List<string>();
			s_DrawingRects = new List<string>();
		}

		static partial void ResetGui()
		{
			s_Screen = new List<string>();
			s_ScreenRects = new List<string>();
			s_Drawing = new List<string>();
			s_DrawingRects = new List<string>();
			s_Clicks.Clear();
			s_Typed = null;
			s_Slide = null;
			GUI.BeginPass();
			UnityEngine.Screen.Reset();
			QualitySettings.Reset();
			AudioListener.volume = 1f;
		}
	}
}
