// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row (Horizontal) or column by column (Vertical).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	public void AddChild(Transform trans)
	{
		if (trans != null && trans.parent != transform) trans.SetParent(transform, false);
	}

	public void Reposition()
	{
		int n = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			var t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? n / maxPerLine : 0;
			int pos = maxPerLine > 0 ? n % maxPerLine : n;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * pos, 0f - cellHeight * line, z)
				: new Vector3(cellWidth * line, 0f - cellHeight * pos, z);
			n++;
		}
	}
}
