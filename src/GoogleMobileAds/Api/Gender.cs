namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Enumerates gender values used for targeting ads.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Indicates that the gender of the user is unknown.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Indicates that the user is male.
    /// </summary>
    Male,

    /// <summary>
    /// Indicates that the user is female.
    /// </summary>
    Female
  }
}
