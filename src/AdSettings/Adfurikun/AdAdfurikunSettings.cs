/*
 * Serializable app id for the movie network, editable in the inspector and read through GetAppID.
 */
using UnityEngine;

namespace AdSettings.Adfurikun
{
	/// <summary>
	/// アドフリくんの動画広告設定
	/// </summary>
	[System.Serializable]
	public class AdAdfurikunSettings
	{
		[SerializeField]
		private string appid = "adfurikun-app-id";

		public string GetAppID { get { return appid; } }
	}
}
