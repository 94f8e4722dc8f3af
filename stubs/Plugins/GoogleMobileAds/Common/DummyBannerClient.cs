// Stand-in for the Google Mobile Ads platform banner client: logs each call and keeps the banner's state.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	/// <summary>Banner client without an ad network: loading always succeeds.</summary>
	internal class DummyBannerClient : IGoogleMobileAdsBannerClient
	{
		public bool isLoaded;
		public bool isVisible;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("Banner created: " + adUnitId + " " + adSize + " " + position);
			isVisible = true;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Banner LoadAd");
			isLoaded = true;
		}

		public void ShowBannerView()
		{
			Debug.Log("Banner Show");
			isVisible = true;
		}

		public void HideBannerView()
		{
			Debug.Log("Banner Hide");
			isVisible = false;
		}

		public void DestroyBannerView()
		{
			Debug.Log("Banner Destroy");
			isLoaded = false;
			isVisible = false;
		}
	}
}
