// ウェブビュー広告のプラグインの代わり（ページは開かず、表示の有無を持ってログを出すだけ）
using AdSettings.WebView;
using UnityEngine;

namespace Ad.WebView
{
	/// <summary>
	/// ウェブビューのバナー・レクタングル広告（設定のページを表示する）
	/// </summary>
	public class AdWebViewBanner : MonoBehaviour
	{
		private AdWebViewSettings.BannerInfo info;
		/// <summary>
		/// Holds "banner" or "rectangle", depending on which init ran last; it is used only in the
		/// log text.
		/// </summary>
		private string kind;

		/// <summary>
		/// Guards Show and Hide, so each one logs only when the state flips.
		/// </summary>
		public bool IsShown { get; private set; }

		public void BannerInit(AdWebViewSettings.BannerInfo info)
		{
			this.info = info;
			kind = "banner";
		}

		public void RectangleInit(AdWebViewSettings.BannerInfo info)
		{
			this.info = info;
			kind = "rectangle";
		}

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			// Logs the configured url; no page is loaded here.
			Debug.Log("[ad] webview " + kind + " " + info.name + " show " + info.url);
		}

		public void Hide()
		{
			if (!IsShown) return;
			IsShown = false;
			Debug.Log("[ad] webview " + kind + " " + info.name + " hide");
		}
	}
}
