/*
 * Boolean play flags in a static dictionary. BaseGameManager.IInit clears them at each stage
 * start, and ItemManager stores held items here.
 */
using System.Collections.Generic;

/// <summary>
/// プレイ中のフラグ（保存しない）。未設定は false。
/// </summary>
public static class Session
{
	private static Dictionary<string, bool> flags = new Dictionary<string, bool> ();

	public static bool GetBool(string key){
		bool value;
		return flags.TryGetValue (key, out value) && value;
	}

	public static void SetBool(string key, bool value){
		flags [key] = value;
	}

	public static void Clear(){
		flags.Clear ();
	}
}
