/*
 * Rectangle networks; unlike AdBannerType, this list also includes Five.
 */
namespace Ad.Extension
{
	/// <summary>
	/// レクタングル広告のネットワーク
	/// </summary>
	public enum AdRectangleType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob,
		Five,
		Fluct,
	}
}
