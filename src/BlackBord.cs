/*
 * Holds boolean values across scene loads in a static dictionary that is never cleared.
 * LoadXmlUtility sets transit_severcheck here.
 */
using System.Collections.Generic;

/// <summary>
/// シーンを跨いで値を渡す掲示板（保存しない）。未設定は false。
/// </summary>
public static class BlackBord
{
	private static Dictionary<string, bool> bools = new Dictionary<string, bool> ();

	public static bool GetBool(string key){
		bool value;
		return bools.TryGetValue (key, out value) && value;
	}

	public static void SetBool(string key, bool value){
		bools [key] = value;
	}
}
