/*
 * Wraps one BannerView: Init creates it and requests an ad, Show and Hide forward to it, and
 * OnDestroy destroys the view.
 */
using AdSettings.Admob;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Ad.Admob
{
	/// <summary>
	/// アドモブのバナー・レクタングル広告（BannerView を持つ）
	/// </summary>
	public class AdmobBanner : MonoBehaviour
	{
		private BannerView view;

		public bool IsShown { get { return view != null && view.IsShown; } }

		public void Init(AdAdmobSettings.BannerInfo info, AdSize size, AdPosition position)
		{
			view = new BannerView(info.ID, size, position);
			view.LoadAd(new AdRequest.Builder().Build());
		}

		public void Show()
		{
			// Needs Init first, since view is null until then.
			view.Show();
		}

		public void Hide()
		{
			view.Hide();
		}

		void OnDestroy()
		{
			if (view != null) view.Destroy();
		}
	}
}
