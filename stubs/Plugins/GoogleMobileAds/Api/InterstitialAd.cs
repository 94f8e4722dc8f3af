// Stand-in for the Google Mobile Ads InterstitialAd: a full-screen ad driven through a dummy client that logs and counts shows.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A full-screen ad; Show shows it only when loaded. <see cref="ShownCount"/> counts the ads shown.
	/// </summary>
	public class InterstitialAd
	{
		private readonly DummyInterstitialClient mClient = new DummyInterstitialClient();

		public InterstitialAd(string adUnitId)
		{
			mClient.CreateInterstitialAd(adUnitId);
		}

		public static int ShownCount
		{
			get { return DummyInterstitialClient.shownCount; }
			set { DummyInterstitialClient.shownCount = value; }
		}

		public void LoadAd(AdRequest request)
		{
			mClient.LoadAd(request);
		}

		public bool IsLoaded()
		{
			return mClient.IsLoaded();
		}

		public void Show()
		{
			mClient.ShowInterstitial();
		}

		public void Destroy()
		{
			mClient.DestroyInterstitial();
		}
	}
}
