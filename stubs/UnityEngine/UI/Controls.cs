// Stand-in for uGUI's controls that src names: Button, ScrollRect and InputField (which keeps its text).
namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
	}

	public class ScrollRect : MonoBehaviour
	{
	}

	public class InputField : MonoBehaviour
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
