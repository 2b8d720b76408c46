// Stand-in for Unity 4's Time, Application, PlayerPrefs, Debug and Resources (engine not available
// here): fixed-step time, scenes the host registered, and a key-value store kept in a file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 3, Android = 5 }

	/// <summary>
	/// Unity's WrapMode also has Clamp and PingPong, which are absent here.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public static class Time
	{
		internal static float now;
		internal static float scale = 1;
		internal static int frames;

		public static float time { get { return now; } }
		/// <summary>
		/// Each frame lasts a fixed 0.02 seconds of game time times timeScale. Unity measures it
		/// from the real frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * scale; } }
		/// <summary>
		/// This is read-only here, while Unity lets fixedDeltaTime be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
		public static int frameCount { get { return frames; } }
	}

	public static class Application
	{
		internal static string levelName = "";
		internal static int level;

		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static string loadedLevelName { get { return levelName; } }
		public static int loadedLevel { get { return level; } }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		/// <summary>
		/// OpenURL opens no page and Quit ends nothing. Each only writes a line to the host's log.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
		public static void Quit() { Host.Print("Quit"); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		internal static string path;

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		/// <summary>
		/// Each write goes straight to the file here. Unity keeps changes in memory until Save or
		/// quitting.
		/// </summary>
		public static void SetInt(string key, int value) { store[key] = value; Save(); }
		public static void SetString(string key, string value) { store[key] = value ?? ""; Save(); }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); Save(); }

		public static void Save()
		{
			if (path == null) return;
			var sb = new StringBuilder();
			foreach (var pair in store)
			{
				sb.Append(pair.Value is int ? "int" : "string").Append('\t').Append(System.Uri.EscapeDataString(pair.Key))
					.Append('\t').Append(System.Uri.EscapeDataString(System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		internal static void Clear() { store.Clear(); }

		internal static void Load()
		{
			store.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = System.Uri.UnescapeDataString(f[1]), text = System.Uri.UnescapeDataString(f[2]);
				if (f[0] == "int") store[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else store[key] = text;
			}
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Nothing is drawn, whereas in Unity the line shows in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
