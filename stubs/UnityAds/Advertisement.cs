// Stand-in for Unity Ads (UnityEngine.Advertisements): Initialize readies every placement; Show prints and reports the
// result (Finished) through the options' callback.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private static bool isinit;

		public static void Initialize(string gameId)
		{
			isinit = true;
			Debug.Log("[ad] unityads init " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return isinit;
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		/// <summary>
		/// The callback runs before Show returns and never reports Skipped; in Unity Ads it comes
		/// only after the ad closes.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (isinit)
			{
				Debug.Log("[ad] unityads " + placementId + " show");
				Debug.Log("[ad] unityads " + placementId + " close");
				result = ShowResult.Finished;
			}
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
