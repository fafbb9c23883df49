/*
 * One banner slot whose ad size follows its position.
 */
using GoogleMobileAds.Api;

namespace AdSettings.Fluct
{
	/// <summary>
	/// フルクトのバナー1枚（name で表示・非表示を呼ぶ）
	/// </summary>
	[System.Serializable]
	public class AdBanner
	{
		public string name;
		public string ID;
		public AdPosition position;

		/// <summary>
		/// Center gives MediumRectangle; any other AdPosition gives the standard Banner size.
		/// </summary>
		public AdSize GetSize { get { return position == AdPosition.Center ? AdSize.MediumRectangle : AdSize.Banner; } }
	}
}
