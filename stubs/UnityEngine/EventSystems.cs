// Stand-in for UnityEngine.EventSystems: src only imports the namespace; the scene's EventSystem component is its one type.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
