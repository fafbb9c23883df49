namespace Ad.Extension
{
	/// <summary>
	/// バナー広告のイベント
	/// </summary>
	public delegate void BannerEvent(string adName, BannerState state);
}
