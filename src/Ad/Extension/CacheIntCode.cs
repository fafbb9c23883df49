namespace Ad.Extension
{
	/// <summary>
	/// バナー位置ごとのキーとスポット（int）
	/// </summary>
	public class CacheIntCode
	{
		public string apikey;
		public int spotid;
	}
}
