namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // The internal FireEvent methods used to fire events in the adListener
    internal interface IAdListener
    {

        /// <summary>
        /// Each method raises the matching event on the listener.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
