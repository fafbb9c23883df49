/*
 * String helpers: joining any values into one string, and URL escaping.
 */
using System;
using System.Text;

public static class PublicMethod
{
	// 区切りなしで連結
	public static string StringBuild(params object[] parts){
		StringBuilder sb = new StringBuilder ();
		for (int i = 0; i < parts.Length; i++) {
			// A null part appends nothing. StringBuild("st", 3) gives "st3".
			sb.Append (parts [i]);
		}
		return sb.ToString ();
	}

	// URLのクエリ用にエスケープ（UTF-8、空白は %20）
	public static string MyEscapeURL(string text){
		return Uri.EscapeDataString (text);
	}
}
