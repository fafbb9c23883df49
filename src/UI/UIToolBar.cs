using UnityEngine;

namespace UI
{
	/// <summary>
	/// The play screen's bars: top bar (stage select), bottom bar (arrows, close buttons, back,
	/// joystick), the location name, the item box and the battery gauge. The arrow and close
	/// buttons are plain objects of the bars, so their taps come in through this component.
	/// </summary>
	public class UIToolBar : MonoBehaviour, IUIObject
	{
		[SerializeField]
		UITopbar topbar;
		[SerializeField]
		UIBottombar bottombar;
		[SerializeField]
		UILabel location;
		[SerializeField]
		UIItemBox itembox;
		[SerializeField]
		UIBattery battery;

		BaseGameManager manager;
		string locationtag = string.Empty;

		public UITopbar Topbar => topbar;
		public UIBottombar Bottombar => bottombar;
		public UIItemBox ItemBox => itembox;

		/// <summary>
		/// Stage scenes: UIManager.Init runs this with the stage manager.
		/// </summary>
		public void Init(BaseGameManager _manager)
		{
			manager = _manager;
			Init();
		}

		/// <summary>
		/// Sets up both bars; scenes without a stage manager (opening, ending) call it directly.
		/// </summary>
		public void Init()
		{
			bottombar.Init();
			bottombar.JoyStick.Init();
			SetLocation(string.Empty);
		}

		void Update()
		{
			// The gauge counts its interval in frame time, so it is updated every frame; a bar
			// without a gauge skips it.
			if (battery != null) battery.BatteryUpDate();
		}

		public void IsToolBarActive(ToolBarType type, bool isactive)
		{
			if (type.HasFlag(ToolBarType.Top)) topbar.IsActive = isactive;
			if (type.HasFlag(ToolBarType.Bottom)) bottombar.IsActive = isactive;
		}

		/// <summary>
		/// Shows the name of the background the stage is on.
		/// </summary>
		public void SetLocation()
		{
			SetLocation(manager.GetBgObj.GetBgTag);
		}

		public void SetLocation(string locationname)
		{
			locationtag = locationname;
			location.text = locationname;
		}

		#region Button events
		public void OnLeftArrow()
		{
			if (bottombar.LeftArrow.CachedTransform.gameObject.activeInHierarchy) bottombar.LeftArrow.EventExecute(locationtag);
		}

		public void OnRightArrow()
		{
			if (bottombar.RightArrow.CachedTransform.gameObject.activeInHierarchy) bottombar.RightArrow.EventExecute(locationtag);
		}

		public void OnUpClose()
		{
			bottombar.UpClose.EventExecute();
		}

		public void OnBgUpClose()
		{
			bottombar.BgUpClose.EventExecute();
		}

		public void OnSelect()
		{
			topbar.Select.EventExecute();
		}

		public void OnMenu()
		{
			topbar.Menu.EventExecute();
		}
		#endregion
	}
}
