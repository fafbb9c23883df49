// The ad objects that each of the game's scenes holds: an AdManager (banners and rectangles) and an
// AdInterstitial (interstitials, reward video), each with its AdSetting asset. AdInterstitial keeps
// itself with DontDestroyOnLoad and a later scene's copy destroys itself (CheckInstance); AdManager
// keeps nothing, so each scene has its own, which reads the settings when the scene wakes.
using UnityEngine;

namespace Host
{
	public static class AdRig
	{
		public static void Build()
		{
			Host.Build.Add<AdManager>("AdManager", null, ("setting", ScriptableObject.CreateInstance<AdSetting>()), ("isadcreate", true));
			Host.Build.Add<AdInterstitial>("AdInterstitial", null, ("setting", ScriptableObject.CreateInstance<AdSetting>()));
		}
	}
}
