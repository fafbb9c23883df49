// Stand-in for the UniWebView plugin's web view: there is no browser, so loading, showing and hiding a page print a line.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public string Url { get; private set; }
	public bool IsShown { get; private set; }

	public void Load(string url)
	{
		Url = url;
		Debug.Log("[webview] load " + url);
	}

	public bool Show()
	{
		Debug.Log("[webview] show " + Url);
		IsShown = true;
		return true;
	}

	public bool Hide()
	{
		Debug.Log("[webview] hide " + Url);
		IsShown = false;
		return true;
	}
}
