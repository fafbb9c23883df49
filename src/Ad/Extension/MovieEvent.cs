namespace Ad.Extension
{
	/// <summary>
	/// 動画広告のイベント（data はログ文字列や失敗理由）
	/// </summary>
	public delegate void MovieEvent(string adName, MovieState state, object data);
}
