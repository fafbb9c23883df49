// アイモバイル SDK の代わり（SDK がないので、表示の有無を持ってログを出すだけ）
using AdSettings.Imobile;
using UnityEngine;

namespace Ad.Imobile
{
	/// <summary>
	/// アイモバイルのバナー・レクタングル広告
	/// </summary>
	public class ImobileAdBanner : MonoBehaviour
	{
		private AdImobileSettings.BannerInfo info;

		/// <summary>
		/// Show and Hide act only when this flag changes, so a repeated call logs nothing.
		/// </summary>
		public bool IsShown { get; private set; }

		public void Init(AdImobileSettings.BannerInfo info)
		{
			this.info = info;
		}

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			// Show needs Init first because it reads info; Hide reads info only after a Show.
			Debug.Log("[ad] imobile banner " + info.callTag + " (spot " + info.spotID + ") show");
		}

		public void Hide()
		{
			if (!IsShown) return;
			IsShown = false;
			Debug.Log("[ad] imobile banner " + info.callTag + " (spot " + info.spotID + ") hide");
		}
	}
}
