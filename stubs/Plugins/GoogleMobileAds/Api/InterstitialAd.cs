// Stand-in for the Google Mobile Ads InterstitialAd: a full-screen ad that logs each call and counts the ads shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A full-screen ad, shown after it has loaded. <see cref="ShownCount"/> counts the ads shown.
	/// </summary>
	public class InterstitialAd
	{
		public static int ShownCount;

		private bool mLoaded;

		public InterstitialAd(string adUnitId)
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

		public void Show()
		{
			ShownCount++;
			Debug.Log("Interstitial Show #" + ShownCount);
		}
	}
}
