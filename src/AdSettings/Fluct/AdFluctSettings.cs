/*
 * Public lists of banner slots per placement, plus a static interstitial ID table that Unity does
 * not serialize.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;

namespace AdSettings.Fluct
{
	/// <summary>
	/// フルクト（fluct）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdFluctSettings
	{
		/// <summary>
		/// InterInfo and Inter have no Serializable attribute and back only the static table, so
		/// the inspector never shows them.
		/// </summary>
		public class InterInfo
		{
			public string ID;
		}

		public class Inter
		{
			public InterInfo[] infos;
		}

		/// <summary>
		/// The field names act as inspector labels; each default entry's name equals its field
		/// name, and its position sets its size through AdBanner.GetSize.
		/// </summary>
		public List<AdBanner> 上段バナー = new List<AdBanner> { new AdBanner { name = "上段バナー", ID = "fluct-top-banner-id", position = AdPosition.Top } };
		public List<AdBanner> 下段バナー = new List<AdBanner> { new AdBanner { name = "下段バナー", ID = "fluct-bottom-banner-id", position = AdPosition.Bottom } };
		public List<AdBanner> レクタングル = new List<AdBanner> { new AdBanner { name = "上レクタングル", ID = "fluct-rectangle-id", position = AdPosition.Center } };

		private static readonly Inter inter = new Inter { infos = new InterInfo[] { new InterInfo { ID = "fluct-interstitial-id" } } };

		public static Inter InterParams { get { return inter; } }
	}
}
