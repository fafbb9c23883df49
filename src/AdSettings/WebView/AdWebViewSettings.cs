/*
 * Serializable web-view ad settings edited in the inspector: top, bottom and rectangle banner
 * lists that pair a name with a page URL, plus an icon list that holds names only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AdSettings.WebView
{
	/// <summary>
	/// ウェブビュー広告の設定（name で表示・非表示を呼ぶ）
	/// </summary>
	[System.Serializable]
	public class AdWebViewSettings
	{
		[System.Serializable]
		public class BannerInfo
		{
			public string name;
			public string url;
		}

		[System.Serializable]
		public class IconInfo
		{
			public string name;
		}

		[SerializeField]
		private List<BannerInfo> topbanners = new List<BannerInfo> { new BannerInfo { name = "上段バナー", url = "https://ads.example/webview/top.html" } };
		[SerializeField]
		private List<BannerInfo> bottombanners = new List<BannerInfo> { new BannerInfo { name = "下段バナー", url = "https://ads.example/webview/bottom.html" } };
		[SerializeField]
		private List<BannerInfo> rectangles = new List<BannerInfo> { new BannerInfo { name = "上レクタングル", url = "https://ads.example/webview/rectangle.html" } };
		[SerializeField]
		private List<IconInfo> icons = new List<IconInfo>();

		/// <summary>
		/// Returns the live list, so changes a caller makes alter these settings.
		/// </summary>
		public List<BannerInfo> GetTopBannerInfo { get { return topbanners; } }
		public List<BannerInfo> GetBottomBannerInfo { get { return bottombanners; } }
		public List<BannerInfo> GetRectangleInfo { get { return rectangles; } }
		public List<IconInfo> GetIconInfo { get { return icons; } }
	}
}
