// Stand-in for NGUI's UIWidget: a rectangle drawn on a panel around its centre; keeps its colour (and so alpha) and size.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, Center }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	// Fits a BoxCollider2D on the same object to the widget's rectangle.
	public void ResizeCollider()
	{
		var box = GetComponent<BoxCollider2D>();
		if (box != null) box.size = new Vector2(mWidth, mHeight);
	}

	// Snaps the position to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
