/*
 * Holds the Unity Ads game ID and placement names, and asks the Advertisements API whether the
 * rewarded placement is ready to show.
 */
using UnityEngine.Advertisements;

namespace AdSettings.UnityAds
{
	/// <summary>
	/// UnityAds のゲームIDとプレースメント
	/// </summary>
	public static class UnityAdsUtility
	{
		public const string GameID = "unityads-game-id";
		public const string VideoPlacement = "video";
		public const string RewardedPlacement = "rewardedVideo";

		/// <summary>
		/// 報酬動画をすぐ表示できるか
		/// </summary>
		public static bool IsReady()
		{
			return Advertisement.IsReady(RewardedPlacement);
		}
	}
}
