// ウェブビュー広告のプラグインの代わり（ページは開かず、ログを出すだけ）
using AdSettings.WebView;
using UnityEngine;

namespace Ad.WebView
{
	/// <summary>
	/// ウェブビューのアイコン広告
	/// </summary>
	public class AdWebViewIcon : MonoBehaviour
	{
		private AdWebViewSettings.IconInfo info;

		public void Init(AdWebViewSettings.IconInfo info)
		{
			this.info = info;
		}

		public void Hide()
		{
			// No shown state is kept, so every call logs; Init must run first because info is
			// read.
			Debug.Log("[ad] webview icon " + info.name + " hide");
		}
	}
}
