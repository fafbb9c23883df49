// Stand-in for the Google Mobile Ads BannerView (GoogleMobileAds.Api, plugin before 6.0): LoadAd reports the load
// through OnAdLoaded; Show/Hide keep and print whether it is shown. The failure event carries plain EventArgs here,
// because the plugin's AdFailedToLoadEventArgs lives with the game's sources.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		private readonly string adunitid;
		private readonly AdSize size;
		private readonly AdPosition position;

		public bool IsShown { get; private set; }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition)
		{
			adunitid = adUnitId;
			size = adSize;
			position = adPosition;
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[ad] gma banner " + adunitid + " " + size.Width + "x" + size.Height + " " + position + " load");
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			Debug.Log("[ad] gma banner " + adunitid + " show");
		}

		public void Hide()
		{
			if (!IsShown) return;
			IsShown = false;
			Debug.Log("[ad] gma banner " + adunitid + " hide");
		}

		public void Destroy()
		{
			IsShown = false;
			Debug.Log("[ad] gma banner " + adunitid + " destroy");
		}
	}
}
