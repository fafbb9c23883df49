using System;

namespace UI
{
	/// <summary>
	/// Flags, so All (Top | Bottom) sets both bars in one call.
	/// </summary>
	[Flags]
	public enum ToolBarType
	{
		Top = 1 << 0,
		Bottom = 1 << 1,
		All = 3
	}
}
