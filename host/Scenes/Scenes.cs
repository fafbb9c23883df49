// The scene registry: a builder for every scene name that the game loads.
using UnityEngine.SceneManagement;

namespace Host
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
			RegisterStory();
			RegisterHome();
			RegisterStage01();
			RegisterStages2to4();
			RegisterStages5to8();
		}
	}
}
