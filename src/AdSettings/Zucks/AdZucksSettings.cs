/*
 * Serializable banner settings edited in the inspector: top, bottom and rectangle lists that pair
 * a call tag with a frame ID, plus one interstitial frame ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AdSettings.Zucks
{
	/// <summary>
	/// ザクス（Zucks）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdZucksSettings
	{
		[System.Serializable]
		public class BannerInfo
		{
			public string callTag;
			public string frameID;
		}

		[SerializeField]
		private List<BannerInfo> topbanners = new List<BannerInfo> { new BannerInfo { callTag = "上段バナー", frameID = "zucks-top-banner-frame" } };
		[SerializeField]
		private List<BannerInfo> bottombanners = new List<BannerInfo> { new BannerInfo { callTag = "下段バナー", frameID = "zucks-bottom-banner-frame" } };
		[SerializeField]
		private List<BannerInfo> rectangles = new List<BannerInfo> { new BannerInfo { callTag = "上レクタングル", frameID = "zucks-rectangle-frame" } };
		[SerializeField]
		private string interstitialframe = "zucks-interstitial-frame";

		/// <summary>
		/// Returns the live list, so edits made by a caller change the stored settings.
		/// </summary>
		public List<BannerInfo> GetTopBannerInfo { get { return topbanners; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottombanners; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangles; } }
		public string GetInterstitialID { get { return interstitialframe; } }
	}
}
