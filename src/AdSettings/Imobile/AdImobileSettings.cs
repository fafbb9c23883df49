/*
 * Serializable settings: spot-id lists for top banners, bottom banners and rectangles, plus one
 * spot id for each of the three full-screen kinds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AdSettings.Imobile
{
	/// <summary>
	/// アイモバイル（i-mobile）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdImobileSettings
	{
		/// <summary>
		/// ImobileRectangleInit keys views by callTag, and ImobileAdBanner shows both callTag and
		/// spotID in its log lines.
		/// </summary>
		[System.Serializable]
		public class BannerInfo
		{
			public string callTag;
			public string spotID;
		}

		/// <summary>
		/// Each list defaults to one entry whose call tag equals the matching default tag in the
		/// other networks' settings.
		/// </summary>
		[SerializeField]
		private List<BannerInfo> topbanners = new List<BannerInfo> { new BannerInfo { callTag = "上段バナー", spotID = "imobile-top-banner-spot" } };
		[SerializeField]
		private List<BannerInfo> bottombanners = new List<BannerInfo> { new BannerInfo { callTag = "下段バナー", spotID = "imobile-bottom-banner-spot" } };
		[SerializeField]
		private List<BannerInfo> rectangles = new List<BannerInfo> { new BannerInfo { callTag = "上レクタングル", spotID = "imobile-rectangle-spot" } };
		/// <summary>
		/// One spot per full-screen kind (normal, big and text popup), each read through its own
		/// getter.
		/// </summary>
		[SerializeField]
		private string normalspot = "imobile-interstitial-spot";
		[SerializeField]
		private string bigspot = "imobile-big-interstitial-spot";
		[SerializeField]
		private string textpopupspot = "imobile-textpopup-spot";

		/// <summary>
		/// The getters return the stored lists themselves; CreateViews makes one view for each
		/// entry in the rectangle list.
		/// </summary>
		public List<BannerInfo> GetTopBannerInfo { get { return topbanners; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottombanners; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangles; } }
		public string GetNormalSpotID { get { return normalspot; } }
		public string GetBigSpotID { get { return bigspot; } }
		public string GetTextPopupSpotID { get { return textpopupspot; } }
	}
}
