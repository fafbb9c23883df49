namespace Ad.Admob
{
	/// <summary>
	/// アドモブのインタースティシャル広告（AdInterstitial のフィールドの型としてだけ使う）
	/// </summary>
	public class AdmobInterstitial
	{
	}
}
