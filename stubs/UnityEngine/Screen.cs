// Stand-in for Unity 4's Screen and SleepTimeout (engine not available here): the screen size the host sets (800x480 by default) and the sleep timeout the game sets.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		internal static void Set(int w, int h)
		{
			width = w;
			height = h;
		}

		internal static void Reset()
		{
			Set(800, 480);
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static partial class Host
	{
		public static void SetScreen(int width, int height) { UnityEngine.Screen.Set(width, height); }
	}
}
