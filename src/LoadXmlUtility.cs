/*
 * Downloads a settings XML and, on success, replaces the contents of Act.ActData.Datas with the
 * root's child elements as name-to-text pairs.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 設定XMLをサーバーから読み込んで Act.ActData に入れる。
/// XMLはルート要素の子要素ひとつがキーひとつ（&lt;adenable&gt;adon&lt;/adenable&gt;）。
/// </summary>
public static class LoadXmlUtility
{
	private const string url = "https://settings.example/setting.xml";

	private static bool isloaded;

	// isonce が true なら読み込み済みのときは読み直さない
	public static IEnumerator ILoad(bool isonce){
		if (isonce && isloaded) {
			yield break;
		}
		using (UnityWebRequest request = UnityWebRequest.Get (url)) {
			yield return request.SendWebRequest ();
			// A failed request leaves the old data untouched.
			if (request.result != UnityWebRequest.Result.Success) {
				Debug.Log ("[xml] load failed: " + url + " " + request.error);
				yield break;
			}
			Act.ActData.Datas.Clear ();
			ReadTo (request.downloadHandler.text, Act.ActData.Datas);
			// サーバー確認済みを次のシーン（Home）に伝える（起動につき一度）
			if (!isloaded) {
				BlackBord.SetBool ("transit_severcheck", true);
			}
			isloaded = true;
		}
	}

	// ルート要素の子要素を 名前→テキスト で datas に入れる
	internal static void ReadTo(string text, Dictionary<string, string> datas){
		XmlDocument xml = new XmlDocument ();
		xml.LoadXml (text);
		foreach (XmlNode node in xml.DocumentElement.ChildNodes) {
			if (node.NodeType == XmlNodeType.Element) {
				// Only element children are read, with their text trimmed. A repeated name keeps
				// the last value; for example, <a>1</a><a>2</a> gives "2".
				datas [node.Name] = node.InnerText.Trim ();
			}
		}
	}
}
