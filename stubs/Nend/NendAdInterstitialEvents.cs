// Stand-in for the nend interstitial's event data and codes (NendUnityPlugin.Common).
using System;

namespace NendUnityPlugin.Common
{
	public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }

	public enum NendAdInterstitialClickType { DOWNLOAD, CLOSE, INFORMATION }

	public enum NendAdInterstitialShowResult
	{
		AD_SHOW_SUCCESS, AD_LOAD_INCOMPLETE, AD_REQUEST_INCOMPLETE, AD_DOWNLOAD_INCOMPLETE, AD_FREQUENCY_NOT_RECHABLE, AD_SHOW_ALREADY
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public NendAdInterstitialLoadEventArgs(NendAdInterstitialStatusCode code) { StatusCode = code; }
		public NendAdInterstitialStatusCode StatusCode { get; private set; }
	}

	public class NendAdInterstitialClickEventArgs : EventArgs
	{
		public NendAdInterstitialClickEventArgs(NendAdInterstitialClickType type) { ClickType = type; }
		public NendAdInterstitialClickType ClickType { get; private set; }
	}

	public class NendAdInterstitialShowEventArgs : EventArgs
	{
		public NendAdInterstitialShowEventArgs(NendAdInterstitialShowResult result) { ShowResult = result; }
		public NendAdInterstitialShowResult ShowResult { get; private set; }
	}
}
