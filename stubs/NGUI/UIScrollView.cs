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
	public GameObject centeredObject { get; private set; }

	// Centres on the active child nearest to the middle of the view.
	public void Recenter()
	{
		GameObject best = null;
		float bestdist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			float d = child.localPosition.sqrMagnitude;
			if (d < bestdist) { bestdist = d; best = child.gameObject; }
		}
		centeredObject = best;
	}
}
