// Stand-in for the Google Mobile Ads AdSize: the size of a banner.
namespace GoogleMobileAds.Api
{
	/// <summary>Banner size; the game uses the standard banner.</summary>
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}
}
