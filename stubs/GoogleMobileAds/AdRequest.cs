// Stand-in for the Google Mobile Ads AdRequest and its Builder (GoogleMobileAds.Api, plugin before 6.0): collects the
// test devices of a request.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private readonly List<string> testdevices;

		private AdRequest(List<string> devices) { testdevices = devices; }

		public class Builder
		{
			private readonly List<string> devices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				devices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(new List<string>(devices));
			}
		}
	}
}
