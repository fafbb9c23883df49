using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The maker's helpers for transforms and renderers.
/// </summary>
public static class ComponentExtention
{
	/// <summary>
	/// Every T on the descendants of self (inactive ones too), not on self.
	/// </summary>
	public static List<T> GetAllChildren<T>(this Transform self) where T : Component
	{
		var list = new List<T>();
		for (int i = 0; i < self.childCount; i++)
		{
			Transform child = self.GetChild(i);
			list.AddRange(child.GetComponents<T>());
			list.AddRange(child.GetAllChildren<T>());
		}
		return list;
	}

	/// <summary>
	/// Sets only the alpha, keeping the colour.
	/// </summary>
	public static void SetColor(this SpriteRenderer self, float alpha)
	{
		Color color = self.color;
		color.a = alpha;
		self.color = color;
	}
}
