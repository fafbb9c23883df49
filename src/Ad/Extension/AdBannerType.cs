namespace Ad.Extension
{
	/// <summary>
	/// バナー広告のネットワーク
	/// </summary>
	public enum AdBannerType
	{
		Nend,
		WebView,
		Imobile,
		Zucks,
		Admob,
		Fluct,
	}
}
