using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The maker's helpers for strings.
/// </summary>
public static class StringExtention
{
	/// <summary>
	/// True when the text is not empty and every character is hiragana.
	/// </summary>
	public static bool IsHiragana(this string self)
	{
		return Regex.IsMatch(self, @"^\p{IsHiragana}+$");
	}

	/// <summary>
	/// "#RRGGBB" (or "#RRGGBBAA", or a colour name) to a Color; white when it cannot be read.
	/// </summary>
	public static Color ToColor(this string self)
	{
		Color color;
		return ColorUtility.TryParseHtmlString(self, out color) ? color : Color.white;
	}
}
