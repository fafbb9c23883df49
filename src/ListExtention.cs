/*
 * Adds Join to List<string>, which concatenates the items with no separator. Null items add
 * nothing.
 */
using System.Collections.Generic;

namespace StageExtension {
	public static class ListExtention {
		// 区切りなしで連結（"2","3","1","4" → "2314"）
		public static string Join(this List<string> self) {
			return string.Concat(self);
		}
	}
}
