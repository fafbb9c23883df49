namespace AdCommon
{
	/// <summary>
	/// 動画広告のネットワーク
	/// </summary>
	public enum AdMovieType
	{
		Adfurikun,
		Maio,
		UnityAds,
		Vungle,
	}
}
