/*
 * Event data for an ad that failed to load, carrying a settable Message string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message
		{
			get;
			set;
		}
	}
}
