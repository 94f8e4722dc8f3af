namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // The interface that android specific calls and IOS calls will implement
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The banner must be created before LoadAd, Show or Hide are called on it.
        /// </summary>
        void CreateBannerView(string adUnitId,
                              AdSize adSize,
                              AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
