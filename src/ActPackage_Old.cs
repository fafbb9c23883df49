/*
 * Opens the url page in a UniWebView component that is added on first load and reused after that;
 * Close hides and destroys it, so the next load creates a new one.
 */
using UnityEngine;

/// <summary>
/// 他のアプリ紹介ページをウェブビューで表示する。
/// </summary>
public class ActPackage_Old : MonoBehaviour
{
	[SerializeField] private string url = "https://other-games.example/";

	private UniWebView webview;

	// 表示するページがあるか
	public bool EnableDisplay(){
		return !string.IsNullOrEmpty (url);
	}

	public void LoadUniWebView(){
		if (webview == null) {
			webview = gameObject.AddComponent<UniWebView> ();
		}
		webview.Load (url);
		webview.Show ();
	}

	public void Close(){
		if (webview == null) {
			return;
		}
		webview.Hide ();
		Destroy (webview);
		webview = null;
	}
}
