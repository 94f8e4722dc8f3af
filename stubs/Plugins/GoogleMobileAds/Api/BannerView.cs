// Stand-in for the Google Mobile Ads BannerView: a banner ad that logs each call and keeps whether it is on screen.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A banner ad. It shows once loaded unless hidden. <see cref="isShown"/> tells whether it is on screen;
	/// <see cref="Last"/> is the banner made last.
	/// </summary>
	public class BannerView
	{
		private bool mLoaded;
		private bool mVisible = true;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("Banner created: " + adUnitId + " " + position);
			Last = this;
		}

		public static BannerView Last { get; private set; }

		public bool isShown
		{
			get { return mLoaded && mVisible; }
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Banner LoadAd");
			mLoaded = true;
		}

		public void Show()
		{
			Debug.Log("Banner Show");
			mVisible = true;
		}

		public void Hide()
		{
			Debug.Log("Banner Hide");
			mVisible = false;
		}
	}
}
