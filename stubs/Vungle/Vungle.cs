// Stand-in for the Vungle SDK's static Vungle class (global namespace): init reports the video playable, playAd prints
// and reports the start and the finish, onPause/onResume print.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Vungle
{
	private static bool isinit;

	public static event Action<bool> adPlayableEvent;
	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<string> onLogEvent;

	public static void init(string appId)
	{
		isinit = true;
		Debug.Log("[ad] vungle init " + appId);
		if (adPlayableEvent != null) adPlayableEvent(true);
	}

	public static void playAd(Dictionary<string, object> options)
	{
		if (!isinit) return;
		Debug.Log("[ad] vungle video show");
		if (onAdStartedEvent != null) onAdStartedEvent();
		Debug.Log("[ad] vungle video finish");
		if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs());
	}

	public static void onPause()
	{
		Debug.Log("[ad] vungle pause");
	}

	public static void onResume()
	{
		Debug.Log("[ad] vungle resume");
	}
}
