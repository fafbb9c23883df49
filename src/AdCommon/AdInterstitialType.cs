namespace AdCommon
{
	/// <summary>
	/// インタースティシャル広告のネットワーク（先頭の Nend が既定）
	/// </summary>
	public enum AdInterstitialType
	{
		Nend,
		GoodAd,
		Imobile,
		ImobileText,
		ImobileBig,
		UnityAds,
		Zucks,
		Five,
		Admob,
		NendFull,
		Fluct,
	}
}
