namespace Ad.AutoShow
{
	/// <summary>
	/// 広告の自動更新の設定（使っていない）
	/// </summary>
	[System.Serializable]
	public class AdAutoShowSetting
	{
	}
}
