/*
 * Keeps a global on/off flag that is loaded from PlayerPrefs "ischara" before the first scene
 * loads and saved on each change.
 */
using UnityEngine;

namespace UI {
	public class CharaSwitch {
		public static bool IsChara { get; private set; }

		[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
		static void Init() {
			IsChara = PlayerPrefs.GetInt("ischara", 0) == 1;
		}

		public static void Change() {
			IsChara = !IsChara;
			PlayerPrefs.SetInt("ischara", IsChara ? 1 : 0);
		}
	}
}
