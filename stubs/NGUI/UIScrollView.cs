// Stand-in for NGUI's scrolling parts: UIScrollView (content in a clipped panel), UIScrollBar and UICenterOnChild. No dragging is modelled.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	UIPanel mPanel;
	bool hasstart;
	Vector3 startpos;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	void Awake()
	{
		startpos = transform.localPosition;
		hasstart = true;
	}

	// Scrolls back to the start: the view returns to where it began.
	public void ResetPosition()
	{
		if (hasstart) transform.localPosition = startpos;
	}
}

public class UIScrollBar : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
	// Centring springs the view to its nearest child; as no dragging moves the view, it is where it should be.
	public void Recenter() { }
}
