// Stand-in for the nend interstitial (NendUnityPlugin.AD) in the form this game calls it: load() reports success
// through the load handler; show() prints, reports the show result and then the close (a CLOSE click, as nend does).
using System;
using NendUnityPlugin.Common;
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		public string apiKey;
		public int spotID;

		private EventHandler<NendAdInterstitialLoadEventArgs> onload;
		private EventHandler<NendAdInterstitialClickEventArgs> onclick;
		private EventHandler<NendAdInterstitialShowEventArgs> onshow;
		private bool isloaded;

		public void setOnFinishLoadInterstitialAd(EventHandler<NendAdInterstitialLoadEventArgs> handler) { onload = handler; }
		public void setOnClickInterstitialAd(EventHandler<NendAdInterstitialClickEventArgs> handler) { onclick = handler; }
		public void setOnShowInterstitialAd(EventHandler<NendAdInterstitialShowEventArgs> handler) { onshow = handler; }

		// Loads finish at once here, so there is no reload for the interval to space out.
		public void setLoadIntervalTimeMillis(int millis) { }

		public void load()
		{
			isloaded = true;
			Debug.Log("[ad] nend interstitial (spot " + spotID + ") load");
			if (onload != null) onload(this, new NendAdInterstitialLoadEventArgs(NendAdInterstitialStatusCode.SUCCESS));
		}

		public void show()
		{
			if (!isloaded)
			{
				if (onshow != null) onshow(this, new NendAdInterstitialShowEventArgs(NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE));
				return;
			}
			Debug.Log("[ad] nend interstitial (spot " + spotID + ") show");
			if (onshow != null) onshow(this, new NendAdInterstitialShowEventArgs(NendAdInterstitialShowResult.AD_SHOW_SUCCESS));
			Debug.Log("[ad] nend interstitial (spot " + spotID + ") close");
			if (onclick != null) onclick(this, new NendAdInterstitialClickEventArgs(NendAdInterstitialClickType.CLOSE));
		}
	}
}
