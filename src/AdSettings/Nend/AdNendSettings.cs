/*
 * Inspector-editable lists of banner and rectangle entries, each with a call tag, a change type
 * and a key plus spot id, along with static tables of interstitial and full-board candidates that
 * are not serialized. The SetCacheObject overloads copy one OSInfo onto a plugin ad object and
 * return a CacheCode that records the values they set.
 */
using Ad.Extension;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using System.Collections.Generic;
using UnityEngine;

namespace AdSettings.Nend
{
	/// <summary>
	/// 錦土（nend）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdNendSettings
	{
		/// <summary>
		/// Chosen per entry; the defaults use TOP for the top banner and the rectangle, and BOTTOM
		/// for the bottom banner.
		/// </summary>
		public enum BannerChangeType
		{
			TOP,
			BOTTOM,
			BOTTOM_UP,
		}

		/// <summary>
		/// APIキーとスポットID
		/// </summary>
		[System.Serializable]
		public class OSInfo
		{
			/// <summary>
			/// The spot id here is an int, unlike the string spot ids in AdImobileSettings.
			/// </summary>
			public string apikey;
			public int spotid;

			public string GetApiKey { get { return apikey; } }
			public int GetSpotID { get { return spotid; } }
		}

		/// <summary>
		/// バナー1枚の設定（callTag で表示・非表示を呼ぶ）
		/// </summary>
		[System.Serializable]
		public class AdBannerInfo
		{
			/// <summary>
			/// The call tag is the name a show or hide request uses to reach this banner; the
			/// defaults reuse the tags found in the other networks' settings.
			/// </summary>
			public string callTag;
			public BannerChangeType changeType;
			public OSInfo osinfo;

			public string GetCallTag { get { return callTag; } }
			public BannerChangeType GetChangeType { get { return changeType; } }
			public OSInfo GetOSInfo { get { return osinfo; } }
		}

		/// <summary>
		/// 全画面広告の候補（一つをランダムに選ぶ）
		/// </summary>
		public class AdFullScreenInfo
		{
			/// <summary>
			/// May hold several candidates; each static default holds one.
			/// </summary>
			public OSInfo[] infos;
		}

		[SerializeField]
		private List<AdBannerInfo> topbanners = new List<AdBannerInfo>
		{
			new AdBannerInfo { callTag = "上段バナー", changeType = BannerChangeType.TOP, osinfo = new OSInfo { apikey = "nend-top-banner-apikey", spotid = 101 } },
		};

		[SerializeField]
		private List<AdBannerInfo> bottombanners = new List<AdBannerInfo>
		{
			new AdBannerInfo { callTag = "下段バナー", changeType = BannerChangeType.BOTTOM, osinfo = new OSInfo { apikey = "nend-bottom-banner-apikey", spotid = 102 } },
		};

		[SerializeField]
		private List<AdBannerInfo> rectangles = new List<AdBannerInfo>
		{
			new AdBannerInfo { callTag = "上レクタングル", changeType = BannerChangeType.TOP, osinfo = new OSInfo { apikey = "nend-rectangle-apikey", spotid = 103 } },
		};

		/// <summary>
		/// Static and outside Unity serialization, so these tables are fixed in code, shared by
		/// every instance, and can't be changed in the inspector.
		/// </summary>
		private static readonly AdFullScreenInfo interstitial = new AdFullScreenInfo
		{
			infos = new OSInfo[] { new OSInfo { apikey = "nend-interstitial-apikey", spotid = 201 } },
		};

		private static readonly AdFullScreenInfo fullboard = new AdFullScreenInfo
		{
			infos = new OSInfo[] { new OSInfo { apikey = "nend-fullboard-apikey", spotid = 301 } },
		};

		/// <summary>
		/// Each getter returns the stored list itself, not a copy.
		/// </summary>
		public List<AdBannerInfo> GetTopBannerInfo { get { return topbanners; } }
		public List<AdBannerInfo> GetBottomBannerInfo { get { return bottombanners; } }
		public List<AdBannerInfo> GetRectanInfo { get { return rectangles; } }

		public static AdFullScreenInfo InterstitialAdParams { get { return interstitial; } }
		public static AdFullScreenInfo FullBoardParams { get { return fullboard; } }

		/// <summary>
		/// インタースティシャルにキーとスポットを渡し、そのコードを返す
		/// </summary>
		public static CacheCode SetCacheObject(NendAdInterstitial ad, OSInfo info)
		{
			// Sets the key and spot id on the ad before building the CacheCode.
			ad.apiKey = info.GetApiKey;
			ad.spotID = info.GetSpotID;
			// The CacheCode is a separate object holding the same key and spot id, so later edits
			// to info leave it unchanged.
			return new CacheCode { apikey = info.GetApiKey, spotid = info.GetSpotID };
		}

		/// <summary>
		/// フルボードにキーとスポットを渡し、そのコードを返す
		/// </summary>
		public static CacheCode SetCacheObject(NendAdFullBoard ad, OSInfo info)
		{
			// Same steps as the interstitial overload, applied to a NendAdFullBoard.
			ad.apiKey = info.GetApiKey;
			ad.spotID = info.GetSpotID;
			return new CacheCode { apikey = info.GetApiKey, spotid = info.GetSpotID };
		}
	}
}
