// ザクス SDK の代わり（SDK がないので、ログを出すだけ）
using UnityEngine;

namespace Ad.Zucks
{
	/// <summary>
	/// ザクスのインタースティシャル広告
	/// </summary>
	public class ZucksAdInterstitial
	{
		private readonly string frameid;

		public ZucksAdInterstitial(string frameid)
		{
			this.frameid = frameid;
		}

		public void Show()
		{
			// Show and close are logged together, so the interstitial is over by the time Show
			// returns; frameid only labels the log.
			Debug.Log("[ad] zucks interstitial (frame " + frameid + ") show");
			Debug.Log("[ad] zucks interstitial (frame " + frameid + ") close");
		}
	}
}
