/*
 * Serves settings from one shared static dictionary that code in this assembly fills through
 * Datas; GetInt parses GetString's result, so a missing key reads as 0.
 */
using System.Collections.Generic;

namespace Act
{
	/// <summary>
	/// 設定XMLの値（LoadXmlUtility が読み込む）。無いキーは "" / 0。
	/// </summary>
	public static class ActData
	{
		private static Dictionary<string, string> datas = new Dictionary<string, string> ();

		internal static Dictionary<string, string> Datas {
			get { return datas; }
		}

		public static string GetString(string key){
			string value;
			return datas.TryGetValue (key, out value) ? value : string.Empty;
		}

		public static int GetInt(string key){
			int value;
			// For example "12" gives 12, while "abc", "" or a value beyond int's range gives 0.
			return int.TryParse (GetString (key), out value) ? value : 0;
		}
	}
}
