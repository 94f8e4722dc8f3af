namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // The interface that Android specific calls and IOS call will implement.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// The interstitial must be created and loaded before ShowInterstitial; IsLoaded checks the
        /// second.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
