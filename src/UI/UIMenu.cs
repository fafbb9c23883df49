using System;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// In-game menu: Home, stage select, back (close) and bug-report mail. UIManager sets what
	/// each button does.
	/// </summary>
	public class UIMenu : MonoBehaviour
	{
		[SerializeField]
		GameObject body;

		Action homeevent = null;
		Action selectevent = null;
		Action backevent = null;
		Action mailevent = null;

		public bool IsActive => body.activeSelf;

		public void SetHomeEvent(Action callback)
		{
			homeevent = callback;
		}

		public void SetSelectEvent(Action callback)
		{
			selectevent = callback;
		}

		public void SetBackEvent(Action callback)
		{
			backevent = callback;
		}

		public void SetMailEvent(Action callback)
		{
			mailevent = callback;
		}

		#region Button events
		public void OnMenu()
		{
			AudioController.Play("btn");
			body.SetActive(true);
		}

		public void OnHome()
		{
			if (homeevent != null) homeevent();
		}

		public void OnSelect()
		{
			if (selectevent != null) selectevent();
		}

		/// <summary>
		/// Back closes the menu and returns to the game.
		/// </summary>
		public void OnBack()
		{
			MenuClose();
			if (backevent != null) backevent();
		}

		public void OnMail()
		{
			if (mailevent != null) mailevent();
		}
		#endregion

		public void MenuClose()
		{
			AudioController.Play("btn");
			MenuClose_NoSE();
		}

		public void MenuClose_NoSE()
		{
			body.SetActive(false);
		}
	}
}
