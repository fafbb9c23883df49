// ザクス SDK の代わり（SDK がないので、受信を知らせ、表示の有無を持ってログを出すだけ）
using AdSettings.Zucks;
using System;
using UnityEngine;

namespace Ad.Zucks
{
	/// <summary>
	/// ザクスのバナー・レクタングル広告（最初のフレームで受信を知らせる）
	/// </summary>
	public class ZucksAdRelativeBanner : MonoBehaviour
	{
		private AdZucksSettings.BannerInfo info;

		/// <summary>
		/// Show and Hide change this flag and log only when it actually flips.
		/// </summary>
		public bool IsShown { get; private set; }

		public event EventHandler OnReceiveAd;
		public event EventHandler OnTapAd;
		public event EventHandler OnFailAd;

		public void Init(AdZucksSettings.BannerInfo info)
		{
			this.info = info;
		}

		void Start()
		{
			// Unity calls Start before this object's first frame, so handlers added in the same
			// frame as AddComponent and Init still get this single notice.
			if (OnReceiveAd != null) OnReceiveAd(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (IsShown) return;
			IsShown = true;
			// Needs Init first, since the log reads info.
			Debug.Log("[ad] zucks banner " + info.callTag + " (frame " + info.frameID + ") show");
		}

		public void Hide()
		{
			if (!IsShown) return;
			IsShown = false;
			Debug.Log("[ad] zucks banner " + info.callTag + " (frame " + info.frameID + ") hide");
		}
	}
}
