namespace Ad.Extension
{
	/// <summary>
	/// 広告オブジェクトに渡したキーとスポット
	/// </summary>
	public class CacheCode
	{
		public string apikey;
		public int spotid;
	}
}
