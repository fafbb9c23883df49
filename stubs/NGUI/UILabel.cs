// Stand-in for NGUI's UILabel (a text widget): keeps its text and spacing; with ResizeHeight its height follows the text's line count.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	const int fontSize = 16;
	public int spacingX;
	public int spacingY;
	public float floatSpacingX;
	public float floatSpacingY;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (mOverflow == Overflow.ResizeHeight) FitHeight(); }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; if (mOverflow == Overflow.ResizeHeight) FitHeight(); }
	}

	// Each character takes fontSize+spacingX pixels, each line fontSize+spacingY; lines wrap at the width.
	void FitHeight()
	{
		float charw = Mathf.Max(1f, fontSize + spacingX + floatSpacingX);
		int perline = Mathf.Max(1, (int)(mWidth / charw));
		int lines = 0;
		foreach (var line in mText.Split('\n')) lines += Mathf.Max(1, (line.Length + perline - 1) / perline);
		mHeight = Mathf.Max(2, Mathf.RoundToInt(lines * (fontSize + spacingY + floatSpacingY)));
	}
}
