// Stand-in for the Google Mobile Ads AdPosition (GoogleMobileAds.Api): where a banner sits on the screen.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, Center }
}
