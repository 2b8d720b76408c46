// Stand-in for Unity 4's GUI data types (GUIStyle, GUIStyleState, GUISkin, GUILayoutOption, GUIUtility, Font, Texture, Texture2D and the GUI enums; engine not available here): plain data that the recorded GUI reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }
	public enum TextClipping { Overflow }
	public enum ScaleMode { StretchToFill }

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		protected Texture() { }
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(string name, int width = 0, int height = 0) : this(width, height) { this.name = name; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		static GUIStyle s_None;
		public string name { get; set; } = "";
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextClipping clipping { get; set; }
		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
		internal static GUIStyle Named(string name) { return new GUIStyle { name = name }; }
	}

	public class GUISkin : Object
	{
		public GUIStyle box { get; set; } = GUIStyle.Named("box");
		public GUIStyle button { get; set; } = GUIStyle.Named("button");
		public GUIStyle label { get; set; } = GUIStyle.Named("label");
		readonly List<GUIStyle> customStyles = new List<GUIStyle>();

		public void AddStyle(GUIStyle style) { customStyles.Add(style); }

		// The named built-in or custom style (names compared ignoring case, as Unity does); a new
		// style of that name when the skin has none.
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, button, label })
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					return s;
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					return s;
			return GUIStyle.Named(styleName);
		}
	}

	public class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
