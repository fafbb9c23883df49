// アイモバイル SDK の代わり（SDK がないので、ログを出すだけ）
using UnityEngine;

namespace Ad.Imobile
{
	/// <summary>
	/// アイモバイルの全画面広告（通常・ビッグ・テキストポップアップ）
	/// </summary>
	public class ImobileAdFullScreen
	{
		private readonly string spotid;

		public ImobileAdFullScreen(string spotid)
		{
			this.spotid = spotid;
		}

		public void Show()
		{
			// Show and close are logged one after the other, so the ad counts as closed once Show
			// returns.
			Debug.Log("[ad] imobile fullscreen (spot " + spotid + ") show");
			Debug.Log("[ad] imobile fullscreen (spot " + spotid + ") close");
		}
	}
}
