// Stand-in for the Google Mobile Ads AdRequest: the request an ad is loaded with (the game sets nothing in it).
namespace GoogleMobileAds.Api
{
	/// <summary>An ad request, made by <see cref="Builder"/>.</summary>
	public class AdRequest
	{
		/// <summary>Builds an <see cref="AdRequest"/>.</summary>
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
