// Stand-in for the Google Mobile Ads AdSize: the size of a banner.
namespace GoogleMobileAds.Api
{
	/// <summary>Banner size in density-independent pixels.</summary>
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }

		public override string ToString()
		{
			return Width + "x" + Height;
		}
	}
}
