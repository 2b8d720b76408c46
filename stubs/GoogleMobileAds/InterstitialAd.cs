// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.InterstitialAd (an ad service, not
// available here): shows nothing and records each call in the host's log.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			UnityEngine.Host.Print("InterstitialAd " + adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.Host.Print("InterstitialAd.LoadAd " + adUnitId);
		}

		public void Show()
		{
			UnityEngine.Host.Print("InterstitialAd.Show " + adUnitId);
		}

		public void Destroy()
		{
			UnityEngine.Host.Print("InterstitialAd.Destroy " + adUnitId);
		}
	}
}
