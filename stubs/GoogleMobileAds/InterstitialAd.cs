// Stand-in for the Google Mobile Ads InterstitialAd (GoogleMobileAds.Api, plugin before 6.0): LoadAd reports the load
// through OnAdLoaded. The failure event carries plain EventArgs here (see BannerView).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		private readonly string adunitid;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			adunitid = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ad] gma interstitial " + adunitid + " load");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			Debug.Log("[ad] gma interstitial " + adunitid + " destroy");
		}
	}
}
