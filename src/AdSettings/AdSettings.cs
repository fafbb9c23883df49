namespace AdSettings
{
	/// <summary>
	/// 全ネットワーク共通の設定
	/// </summary>
	public static class AdSettings
	{
		/// <summary>
		/// テスト端末のID（リリースでは空）
		/// </summary>
		private static readonly string[] devices = new string[0];

		public static string[] GetDevices()
		{
			return devices;
		}
	}
}
