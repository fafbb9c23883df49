namespace Ad.Extension
{
	/// <summary>
	/// バナー広告の状態
	/// </summary>
	public enum BannerState
	{
		LOAD_COMPLETE,
		FAILD,
		CLICK,
		CLOSE,
	}
}
