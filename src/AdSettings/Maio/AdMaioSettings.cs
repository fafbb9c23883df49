/*
 * Serializable media id for the maio movie network, read through GetMediaID.
 */
using UnityEngine;

namespace AdSettings.Maio
{
	/// <summary>
	/// maio の動画広告設定
	/// </summary>
	[System.Serializable]
	public class AdMaioSettings
	{
		[SerializeField]
		private string mediaid = "maio-media-id";

		public string GetMediaID { get { return mediaid; } }
	}
}
