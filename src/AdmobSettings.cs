using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The ads: a banner that the scenes show and hide, and an interstitial shown on request. Kept
/// across scene loads, so the ads are loaded once.
/// </summary>
public class AdmobSettings : SingletonMonoBehaviour<AdmobSettings>
{
	// The game's ad units, set in the inspector.
	public string bannerUnitID;
	public string interstitialUnitID;
	public AdPosition bannerPosition = AdPosition.Bottom;

	private BannerView mBannerView;
	private InterstitialAd mInterstitial;

	public void BannerViewShow()
	{
		mBannerView.Show();
	}

	public void BannerViewHide()
	{
		mBannerView.Hide();
	}

	/// <summary>
	/// Shows the interstitial if it has loaded and loads the next one; an interstitial shows once.
	/// </summary>
	public void ShowInterstitial()
	{
		if (!mInterstitial.IsLoaded()) {
			return;
		}
		mInterstitial.Show();
		mInterstitial = loadInterstitial();
	}

	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		mBannerView = new BannerView(bannerUnitID, AdSize.Banner, bannerPosition);
		mBannerView.LoadAd(new AdRequest.Builder().Build());
		mInterstitial = loadInterstitial();
	}

	private InterstitialAd loadInterstitial()
	{
		InterstitialAd lInterstitial = new InterstitialAd(interstitialUnitID);
		lInterstitial.LoadAd(new AdRequest.Builder().Build());
		return lInterstitial;
	}
}
