// Stand-in for the Google Mobile Ads BannerView: a banner ad driven through a dummy client that logs and keeps its state.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A banner ad. It shows once loaded unless hidden. <see cref="isShown"/> tells whether it is on screen;
	/// <see cref="Last"/> is the banner made last.
	/// </summary>
	public class BannerView
	{
		private readonly DummyBannerClient mClient = new DummyBannerClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			mClient.CreateBannerView(adUnitId, adSize, position);
			Last = this;
		}

		public static BannerView Last { get; private set; }

		public bool isShown
		{
			get { return mClient.isLoaded && mClient.isVisible; }
		}

		public void LoadAd(AdRequest request)
		{
			mClient.LoadAd(request);
		}

		public void Show()
		{
			mClient.ShowBannerView();
		}

		public void Hide()
		{
			mClient.HideBannerView();
		}

		public void Destroy()
		{
			mClient.DestroyBannerView();
		}
	}
}
