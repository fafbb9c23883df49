// Stand-in for NGUI's UIButton: its enabled state is its collider's (or, without one, its own).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			var col = GetComponent<Collider2D>();
			return col == null || col.enabled;
		}
		set
		{
			var col = GetComponent<Collider2D>();
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}
}
