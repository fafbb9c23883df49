// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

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
			if (!t.gameObject.activeSelf) continue;
			int line = maxPerLine > 0 ? n / maxPerLine : 0;
			int pos = maxPerLine > 0 ? n % maxPerLine : n;
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * pos, 0f - cellHeight * line, z);
			n++;
		}
	}
}
