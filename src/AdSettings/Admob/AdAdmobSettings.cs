/*
 * Serializable ad-unit lists for top banners, bottom banners and rectangles; each entry pairs a
 * call tag with an ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AdSettings.Admob
{
	/// <summary>
	/// アドモブ（AdMob）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdAdmobSettings
	{
		/// <summary>
		/// AdmobBanner.Init passes ID to the BannerView constructor.
		/// </summary>
		[System.Serializable]
		public class BannerInfo
		{
			public string callTag;
			public string ID;
		}

		/// <summary>
		/// Each list defaults to one entry whose call tag equals the matching default tag in the
		/// other networks' settings, so one tag names the same slot on every network.
		/// </summary>
		[SerializeField]
		private List<BannerInfo> topbanners = new List<BannerInfo> { new BannerInfo { callTag = "上段バナー", ID = "admob-top-banner-id" } };
		[SerializeField]
		private List<BannerInfo> bottombanners = new List<BannerInfo> { new BannerInfo { callTag = "下段バナー", ID = "admob-bottom-banner-id" } };
		[SerializeField]
		private List<BannerInfo> rectangles = new List<BannerInfo> { new BannerInfo { callTag = "上レクタングル", ID = "admob-rectangle-id" } };

		public List<BannerInfo> GetTopBannerInfo { get { return topbanners; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottombanners; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangles; } }
	}
}
