/*
 * Reads stage numbers from scene names made of "Stage" plus exactly two digits, and finds a
 * component under a named root object of the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;

/// <summary>
/// 読み込み済みシーンの情報。ステージシーンは "Stage01"～"Stage08"。
/// </summary>
public static class SceneMerge
{
	private const int stagecount = 8;
	private static readonly Regex stagename = new Regex (@"^Stage(\d{2})$");

	// アクティブシーンのステージ番号（ステージ以外は 0）
	public static int GetActiveSceneID(){
		Match match = stagename.Match (SceneManager.GetActiveScene ().name);
		// "Stage09" yields 9 here even though IsStage rejects it, and "Stage1" yields 0.
		return match.Success ? int.Parse (match.Groups [1].Value) : 0;
	}

	// prefix + ステージ番号（"stage_" → "stage_1"）
	public static string GetActiveSceneID(string prefix){
		return PublicMethod.StringBuild (prefix, GetActiveSceneID ());
	}

	public static bool IsStage(string scenename){
		Match match = stagename.Match (scenename);
		if (!match.Success) {
			return false;
		}
		int id = int.Parse (match.Groups [1].Value);
		// Only numbers 1 to 8 count as stages.
		return id >= 1 && id <= stagecount;
	}

	// ルートオブジェクト rootname の T（子も含む）を返す。無ければ null
	public static T GetSceneRootObject<T>(string rootname) where T : Component {
		GameObject[] roots = SceneManager.GetActiveScene ().GetRootGameObjects ();
		for (int i = 0; i < roots.Length; i++) {
			if (roots [i].name == rootname) {
				// The search includes inactive objects and the root itself. Only the first root
				// with that name is searched.
				return roots [i].GetComponentInChildren<T> (true);
			}
		}
		return null;
	}
}
