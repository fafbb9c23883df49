/*
 * Bit-flag tests and an ordered comparison of two lists.
 */
using System;
using System.Collections.Generic;

public static class MyExtention
{
	// value & flag のビットが立っているか
	public static bool HasFlag(int value, int flag){
		// True if any bit is shared, not only when all are. 5 & 6 = 4, so HasFlag(5, 6) is true.
		return (value & flag) != 0;
	}

	public static bool HasFlag<T>(T value, T flag) where T : struct, Enum {
		return (Convert.ToInt64 (value) & Convert.ToInt64 (flag)) != 0;
	}

	// 要素と並び順が同じか
	public static bool ListEqual<T>(this List<T> self, List<T> other){
		if (self.Count != other.Count) {
			return false;
		}
		EqualityComparer<T> comparer = EqualityComparer<T>.Default;
		for (int i = 0; i < self.Count; i++) {
			if (!comparer.Equals (self [i], other [i])) {
				return false;
			}
		}
		return true;
	}
}
