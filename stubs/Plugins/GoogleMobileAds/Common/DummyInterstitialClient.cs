// Stand-in for the Google Mobile Ads platform interstitial client: logs each call and counts the ads shown.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	/// <summary>Interstitial client without an ad network: loading always succeeds, the ad can be shown again.</summary>
	internal class DummyInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		public static int shownCount;

		private bool mLoaded;

		public void CreateInterstitialAd(string adUnitId)
		{
			Debug.Log("Interstitial created: " + adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Interstitial LoadAd");
			mLoaded = true;
		}

		public bool IsLoaded()
		{
			return mLoaded;
		}

		public void ShowInterstitial()
		{
			if (!mLoaded) {
				Debug.Log("Interstitial Show: not loaded");
				return;
			}
			shownCount++;
			Debug.Log("Interstitial Show #" + shownCount);
		}

		public void DestroyInterstitial()
		{
			Debug.Log("Interstitial Destroy");
			mLoaded = false;
		}
	}
}
