// Stand-in for Unity's Canvas (namespace UnityEngine, as in Unity): the root of a uGUI tree; only its enabled state matters here.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		// There is no layout to rebuild.
		public static void ForceUpdateCanvases() { }
	}
}
