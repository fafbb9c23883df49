// アドフリくん SDK の代わり（SDK がないので、ログを出して各段階をイベントで知らせるだけ）
using System;
using UnityEngine;

namespace Ad.Adfurikun
{
	/// <summary>
	/// アドフリくんの動画広告（準備・再生の各段階をイベントで知らせる）
	/// </summary>
	public class AdfurikunMovie : MonoBehaviour
	{
		private string appid;
		/// <summary>
		/// Set only by Init; until then Play raises OnNotPrepared and does not play.
		/// </summary>
		private bool isprepared;

		/// <summary>
		/// Each event passes the app id, the tag "adfurikun" and a short status word.
		/// </summary>
		public event Action<string, string, string> OnNotPrepared;
		public event Action<string, string, string> OnPrepareSuccess;
		public event Action<string, string, string> OnStartPlaying;
		public event Action<string, string, string> OnFinishedPlaying;
		public event Action<string, string, string> OnFailedPlaying;
		public event Action<string, string, string> OnAdClose;

		public void Init(string appid)
		{
			this.appid = appid;
			isprepared = true;
			// Fires inside Init, so handlers must be attached before Init to hear it.
			if (OnPrepareSuccess != null) OnPrepareSuccess(appid, "adfurikun", "prepared");
		}

		/// <summary>
		/// Raises start, finish and close in that order within one call; isprepared is never
		/// cleared, so Play can run again.
		/// </summary>
		public void Play()
		{
			if (!isprepared)
			{
				if (OnNotPrepared != null) OnNotPrepared(appid, "adfurikun", "not prepared");
				return;
			}
			Debug.Log("[ad] adfurikun video show");
			if (OnStartPlaying != null) OnStartPlaying(appid, "adfurikun", "start");
			if (OnFinishedPlaying != null) OnFinishedPlaying(appid, "adfurikun", "finish");
			Debug.Log("[ad] adfurikun video close");
			if (OnAdClose != null) OnAdClose(appid, "adfurikun", "close");
		}
	}
}
