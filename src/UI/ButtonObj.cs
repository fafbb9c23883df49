using System;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Sprite button held by a bar; the bar's component runs EventExecute when it is tapped.
	/// </summary>
	[Serializable]
	public class ButtonObj
	{
		[SerializeField]
		UIBasicSprite button;
		Action button_event = null;

		public bool IsActive => button.cachedGameObject.activeSelf;

		public void SetActive(bool value)
		{
			button.SetActive(value);
		}

		public void SetEvent(Action callback)
		{
			button_event = callback;
		}

		/// <summary>
		/// A hidden button cannot be tapped, so nothing runs while it or its bar is hidden.
		/// </summary>
		public void EventExecute()
		{
			if (button.cachedGameObject.activeInHierarchy && button_event != null) button_event();
		}
	}
}
