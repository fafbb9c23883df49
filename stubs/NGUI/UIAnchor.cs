// Stand-in for NGUI's UIAnchor: keeps its object at its anchored place plus pixelOffset; with runOnlyOnce it places it once and stops.
// AnchorUpdate() is the public update of the maker's NGUI copy.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset = Vector2.zero;
	public bool runOnlyOnce = true;

	bool hasbase;
	Vector3 basepos;

	void Update()
	{
		AnchorUpdate();
	}

	public void AnchorUpdate()
	{
		if (!hasbase) { basepos = transform.localPosition; hasbase = true; }
		transform.localPosition = basepos + new Vector3(pixelOffset.x, pixelOffset.y, 0f);
		if (runOnlyOnce) enabled = false;
	}
}
