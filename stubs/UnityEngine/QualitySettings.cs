// Stand-in for Unity 4's QualitySettings (engine not available here): the six default level names and the current level (Good at start), nothing rendered.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int s_Level = 3;

		public static string[] names { get { return (string[])s_Names.Clone(); } }
		public static int GetQualityLevel() { return s_Level; }
		public static void IncreaseLevel() { s_Level = System.Math.Min(s_Level + 1, s_Names.Length - 1); }
		public static void DecreaseLevel() { s_Level = System.Math.Max(s_Level - 1, 0); }
		internal static void Reset() { s_Level = 3; }
	}
}
