// Stand-in for TextMeshPro's uGUI text parts: TMP_Text / TextMeshProUGUI and TMP_InputField keep their text.
// (The input field's onValueChanged/onEndEdit are persistent calls to UIInputUGUI that the host makes itself.)
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : Graphic
	{
		[SerializeField] protected string m_text = "";

		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TMP_InputField : MonoBehaviour
	{
		[SerializeField] string m_Text = "";

		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}
