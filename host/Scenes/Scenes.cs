// The scene registry: a builder for every scene name that the game loads.
using UnityEngine.SceneManagement;

namespace Host
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
		}
	}
}
