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
