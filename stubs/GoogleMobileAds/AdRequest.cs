// Stand-in for the Google Mobile Ads AdRequest and its Builder (GoogleMobileAds.Api, plugin before 6.0). Test devices
// matter only to the ad server, which is not here.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
