// Stand-in for the Chartboost plug-in's CBUIManager (an ad service, not available here): shows
// nothing and records each call in the host's log.
public class CBUIManager
{
	public static void OnEnable()
	{
		UnityEngine.Host.Print("CBUIManager.OnEnable");
	}

	public static void ShowInterstitial()
	{
		UnityEngine.Host.Print("CBUIManager.ShowInterstitial");
	}

	public static void ShowMoreApps()
	{
		UnityEngine.Host.Print("CBUIManager.ShowMoreApps");
	}
}
