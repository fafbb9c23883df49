/*
 * Ad setup helpers: building names by concatenation, and copying a banner entry's key and spot id
 * onto a NendAdBanner.
 */
using AdSettings.Nend;
using NendUnityPlugin.AD;

namespace Ad.Extension
{
	/// <summary>
	/// 広告用の拡張メソッド
	/// </summary>
	public static class AdExtensions
	{
		/// <summary>
		/// 文字列をつなげる（例: "NendAdRectangle" + "00"）
		/// </summary>
		public static string StringBuild(params string[] values)
		{
			// For example ("ImobileAdRectangle", "00") gives "ImobileAdRectangle00"; a null entry
			// counts as empty.
			return string.Concat(values);
		}

		/// <summary>
		/// 錦土バナーに設定のキーとスポットを渡す
		/// </summary>
		public static void SetSettings(this NendAdBanner banner, AdNendSettings.AdBannerInfo info)
		{
			banner.apiKey = info.GetOSInfo.GetApiKey;
			banner.spotID = info.GetOSInfo.GetSpotID;
		}
	}
}
