/*
 * Holds the serializable app ID for Five, wrapped in AppInfo and read through GetAppInfo.
 */
using UnityEngine;

namespace AdSettings.Five
{
	/// <summary>
	/// ファイブ（Five）の広告設定
	/// </summary>
	[System.Serializable]
	public class AdFiveSettings
	{
		[System.Serializable]
		public class AppInfo
		{
			public string ID;
		}

		[SerializeField]
		private AppInfo app = new AppInfo { ID = "five-app-id" };

		public AppInfo GetAppInfo { get { return app; } }
	}
}
