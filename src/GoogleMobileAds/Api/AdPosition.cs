namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the ad position of Banner Views.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner placement on screen.
        /// </summary>
        Top = 0,
        Bottom
    }
}
