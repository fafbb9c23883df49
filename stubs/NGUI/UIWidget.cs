// Stand-in for NGUI's UIWidget: a rectangle drawn on a panel; keeps its colour (and so alpha), size and pivot.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	// Pivot as a fraction of the size: (0,0) bottom-left, (1,1) top-right.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	// Fits a BoxCollider2D on the same object to the widget's rectangle.
	public void ResizeCollider()
	{
		var box = GetComponent<BoxCollider2D>();
		if (box == null) return;
		Vector2 po = pivotOffset;
		box.size = new Vector2(mWidth, mHeight);
		box.offset = new Vector2((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight);
	}

	// Snaps the position to whole pixels.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
	}
}
