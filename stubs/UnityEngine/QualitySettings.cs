// Stand-in for Unity 4's QualitySettings (engine not available here): the six default level names and the current level (Good at start), nothing rendered.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int s_Level = 3;

		public static string[] names { get { return (string[])s_Names.Clone(); } }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1); }
		public static void IncreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(s_Level + 1); }
		public static void DecreaseLevel(bool applyExpensiveChanges = false) { SetQualityLevel(s_Level - 1); }
		internal static void Reset() { s_Level = 3; }
	}
}
