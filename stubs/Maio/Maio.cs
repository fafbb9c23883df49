// Stand-in for the maio SDK's static Maio class (global namespace): Start readies the reward video and reports
// OnInitialized; Show prints and reports the start, the finish (not skipped) and the close.
using System;
using UnityEngine;

public static class Maio
{
	public enum FailReason { AdStockOut, NetworkConnection, NetworkClient, NetworkServer, Sdk, DownloadCancelled, VideoPlayback }

	private const string ZoneId = "maio-zone";
	private static bool isstarted;

	public static event Action OnInitialized;
	public static event Action<string> OnStartAd;
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string> OnClickedAd;
	public static event Action<string> OnClosedAd;
	public static event Action<string, FailReason> OnFailed;

	public static void Start(string mediaId)
	{
		isstarted = true;
		Debug.Log("[ad] maio start " + mediaId);
		if (OnInitialized != null) OnInitialized();
	}

	public static bool CanShow()
	{
		return isstarted;
	}

	public static void Show()
	{
		if (!isstarted)
		{
			if (OnFailed != null) OnFailed(null, FailReason.Sdk);
			return;
		}
		Debug.Log("[ad] maio video show");
		if (OnStartAd != null) OnStartAd(ZoneId);
		Debug.Log("[ad] maio video finish");
		if (OnFinishedAd != null) OnFinishedAd(ZoneId, 30, false, string.Empty);
		if (OnClosedAd != null) OnClosedAd(ZoneId);
	}
}
