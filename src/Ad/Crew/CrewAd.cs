// クルーの広告 SDK の代わり（SDK がないので、ログを出すだけ）
using UnityEngine;

namespace Ad.Crew
{
	/// <summary>
	/// クルーの広告
	/// </summary>
	public class CrewAd
	{
		public void Hide()
		{
			Debug.Log("[ad] crew hide");
		}
	}
}
