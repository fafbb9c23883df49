// Stand-in for the GoodAd SDK's interstitial video (global namespace): Init takes the game's callbacks; Show prints
// and reports the video's start and end through them.
using System;
using UnityEngine;

public static class GoodAd
{
	private static Action onplay, onended;
	private static bool isinit;

	public static void Init(Action playMovie, Action endedMovie)
	{
		onplay = playMovie;
		onended = endedMovie;
		isinit = true;
		Debug.Log("[ad] goodad init");
	}

	public static void Show()
	{
		if (!isinit) return;
		Debug.Log("[ad] goodad show");
		if (onplay != null) onplay();
		Debug.Log("[ad] goodad close");
		if (onended != null) onended();
	}
}
