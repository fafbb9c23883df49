using System.Collections.Generic;

namespace EscapeSystem {
	/// <summary>
	/// 錠の値が変わった時に今の値を渡す。
	/// </summary>
	public delegate void PushedKeyCheck(List<int> values);
}
