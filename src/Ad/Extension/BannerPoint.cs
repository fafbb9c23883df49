namespace Ad.Extension
{
	/// <summary>
	/// バナーの位置（ALL は上下両方）
	/// </summary>
	[System.Flags]
	public enum BannerPoint
	{
		TOP = 1,
		BOTTOM = 2,
		ALL = TOP | BOTTOM,
	}
}
