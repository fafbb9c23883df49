/*
 * ScriptableObject asset that bundles one serializable settings object per ad network. Each field
 * starts with a new object holding its defaults, and Unity then overwrites it with any values
 * saved in the asset. The Get properties hand out those same objects, so code that edits them
 * changes the loaded asset in memory.
 */
using AdSettings.Adfurikun;
using AdSettings.Admob;
using AdSettings.Fluct;
using AdSettings.Imobile;
using AdSettings.Maio;
using AdSettings.Nend;
using AdSettings.WebView;
using AdSettings.Zucks;
using UnityEngine;

/// <summary>
/// 広告の設定ファイル（ネットワークごとの広告IDとタグ）
/// </summary>
public class AdSetting : ScriptableObject
{
	[SerializeField]
	private AdNendSettings nend = new AdNendSettings();
	[SerializeField]
	private AdImobileSettings imobile = new AdImobileSettings();
	[SerializeField]
	private AdWebViewSettings webview = new AdWebViewSettings();
	[SerializeField]
	private AdZucksSettings zucks = new AdZucksSettings();
	[SerializeField]
	private AdAdmobSettings admob = new AdAdmobSettings();
	[SerializeField]
	private AdFluctSettings fluct = new AdFluctSettings();
	[SerializeField]
	private AdAdfurikunSettings adfurikun = new AdAdfurikunSettings();
	[SerializeField]
	private AdMaioSettings maio = new AdMaioSettings();

	/// <summary>
	/// Each getter returns the stored object itself, not a copy.
	/// </summary>
	public AdNendSettings GetNendInfo { get { return nend; } }
	public AdImobileSettings GetImobileInfo { get { return imobile; } }
	public AdWebViewSettings GetWebViewInfo { get { return webview; } }
	public AdZucksSettings GetZucksInfo { get { return zucks; } }
	public AdAdmobSettings GetAdmobInfo { get { return admob; } }
	public AdFluctSettings GetFluctInfo { get { return fluct; } }
	public AdAdfurikunSettings GetAdfurikunInfo { get { return adfurikun; } }
	public AdMaioSettings GetMaioInfo { get { return maio; } }
}
