using UnityEngine;

namespace UI
{
	/// <summary>
	/// Top bar: the stage-select button (its handler is set by UIManager) and the menu button
	/// (set by the stage manager).
	/// </summary>
	public class UITopbar : GameExtention.BaseObject
	{
		[SerializeField]
		ButtonObj select;
		[SerializeField]
		ButtonObj menu;

		public ButtonObj Select => select;
		public ButtonObj Menu => menu;
	}
}
