using UnityEngine;

/// <summary>
/// The maker's helpers for NGUI widgets.
/// </summary>
public static class NGUIExtention
{
	/// <summary>
	/// Sets the label's text for display. The wrap itself is left to the label, which breaks
	/// lines at its own width.
	/// </summary>
	public static void WrapTextConvert(UILabel label, string text)
	{
		label.text = text;
	}

	public static void SetActive(this UIWidget self, bool value)
	{
		self.gameObject.SetActive(value);
	}

	/// <summary>
	/// With iscolor the widget stays shown and value picks normal (white) or greyed colour;
	/// otherwise value shows or hides the object.
	/// </summary>
	public static void SetActive(this UIWidget self, bool iscolor, bool value)
	{
		if (iscolor)
		{
			Color color = value ? Color.white : Color.gray;
			color.a = self.color.a;
			self.color = color;
		}
		else
		{
			self.gameObject.SetActive(value);
		}
	}

	public static void SetColor(this UIWidget self, Color color)
	{
		self.color = color;
	}

	/// <summary>
	/// Sets only the alpha, keeping the colour.
	/// </summary>
	public static void SetColor(this UIWidget self, float alpha)
	{
		Color color = self.color;
		color.a = alpha;
		self.color = color;
	}
}
