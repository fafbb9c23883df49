// Stand-in for NGUI's UIPanel: the container its widgets are drawn in; keeps alpha and its clip region.
using UnityEngine;

public class UIPanel : UIRect
{
	public enum Clipping { None, SoftClip }

	[SerializeField] float mAlpha = 1f;
	public Clipping clipping = Clipping.None;
	// Size of the clip region (NGUI keeps it with the region's centre in baseClipRegion).
	[SerializeField] Vector2 mClipSize;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	// Size of the visible area: the clip region, or the whole screen when not clipping.
	public Vector2 GetViewSize()
	{
		if (clipping != Clipping.None) return mClipSize;
		return new Vector2(Screen.width, Screen.height);
	}
}
