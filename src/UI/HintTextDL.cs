/*
 * Downloads one stage's hint and answer text. Init clears the stored tags and starts a coroutine
 * that fetches each path's stage file in order. Each successful reply goes with the dictionary to
 * LoadXmlUtility.ReadTo, and GetData reads tags back.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

namespace EscapeSystem
{
	/// <summary>
	/// ヒント・答えのテキストをサーバーから読み込む。
	/// 読み込むのは path + "stage" + ステージ番号(2桁) + ".xml"。中身は設定XMLと同じ形（&lt;hint&gt;…&lt;/hint&gt;）。
	/// </summary>
	public class HintTextDL : MonoBehaviour
	{
		private Dictionary<string, string> datas = new Dictionary<string, string> ();

		// 読み込みを開始する。返り値を待てば読み込み完了まで待てる
		public Coroutine Init(int stageid, params string[] paths){
			datas.Clear ();
			return StartCoroutine (ILoad (stageid, paths));
		}

		// 最後に読み込んだテキスト。無ければ空
		public string GetData(string tag){
			string value;
			return datas.TryGetValue (tag, out value) ? value : string.Empty;
		}

		private IEnumerator ILoad(int stageid, string[] paths){
			for (int i = 0; i < paths.Length; i++) {
				// For stage 3, the URL is the path followed by "stage03.xml".
				string url = PublicMethod.StringBuild (paths [i], "stage", stageid.ToString ("d2"), ".xml");
				using (UnityWebRequest request = UnityWebRequest.Get (url)) {
					yield return request.SendWebRequest ();
					// A failed path is only logged and skipped, so later paths still load.
					if (request.result != UnityWebRequest.Result.Success) {
						Debug.Log ("[hint] load failed: " + url + " " + request.error);
						continue;
					}
					LoadXmlUtility.ReadTo (request.downloadHandler.text, datas);
				}
			}
		}
	}
}
