/*
 * Runs a stage's background navigation, sounds and text lines on top of a BaseGameManager. Init
 * must run first: it caches the managers and toolbar buttons, hooks the arrow and back buttons and
 * the manager's show and close events, initializes child IStageObjects and starts the "semi"
 * music. A button or stage object calls BgMove, which drops the call while a move is running and
 * otherwise starts IMoveBg. IMoveBg locks events, plays "btn_move", calls BgShow inside a camera
 * fade, then unlocks, clears ismove and raises OnBgMoveFinish. BgShow updates the manager, toolbar
 * location, button visibility, bell and fan sounds and BGM volume for the new tag.
 */
using System;
using System.Collections;
using UI;
using UnityEngine;

using EscapeSystem;
using static UI.UIBottombar;
using StageExtension;

public class StageBehavior : MonoBehaviour {
	[SerializeField, MyRange(0, 1)] float movetime;
	[SerializeField] Color movecolor;
	[SerializeField] Bg01 bg01;

	BaseGameManager manager;

	BgObjManager GetBg;
	UpScreenManager GetUpScreen;
	ItemManager GetItem;
	UIManager GetUI;
	UIToolBar GetToolbar;
	string st_leveltag;
	/// <summary>
	/// Set by BgMove and cleared at the end of IMoveBg; while it is true, further BgMove calls
	/// return at once, so taps during a move are ignored.
	/// </summary>
	bool ismove;
	AudioObject bgm;
	/// <summary>
	/// Holds the bell and fan sounds for the "居間" background; the bell plays only while that tag is
	/// current.
	/// </summary>
	[Serializable]
	public class Bg01 {
		public Bg01_Fan fan;

		public void Init(string bgtag) {
			if (bgtag=="居間") {
				AudioController.Play("bell");
			}
			fan.Init(bgtag);
		}

		public void BellSound(bool isplay) {
			if (isplay) {
				AudioController.Play("bell");
			} else {
				AudioController.Stop("bell",0.2f);
			}
		}

		public void BgSoundEnable(string bgtag) {
			// Any tag other than "居間" passes false, which stops the bell over 0.2 s.
			BellSound(bgtag=="居間");
			fan.BgSoundEnable(bgtag);
		}
	}
	public UIButtonObj back { get; private set; }
	public ArrowObj leftarrow { get; private set; }
	public ArrowObj rightarrow { get; private set; }
	/// <summary>
	/// Order matters: the buttons must be assigned before ArrowButtonCheck, which does not
	/// null-check them, and GetBg must be set before bg01.Init reads its tag.
	/// </summary>
	public void Init(BaseGameManager _manager) {
		manager = _manager;
		GetBg = manager.GetBgObj;
		GetUpScreen = manager.GetUpScreen;
		GetItem = manager.GetItem;
		GetUI = manager.GetUIManager;
		GetToolbar = GetUI.ToolBar;
		back = GetUI.ToolBar.Bottombar.back;
		back.OnEvent += MoveBgBack;

		leftarrow = GetUI.ToolBar.Bottombar.LeftArrow;
		leftarrow.SetEvent(OnLeft);
		rightarrow = GetUI.ToolBar.Bottombar.RightArrow;
		rightarrow.SetEvent(OnRight);

		ArrowButtonCheck();

		st_leveltag = SceneMerge.GetActiveSceneID("st");

		manager.OnBgShowEvent += (bgtag) => OnBgShow(bgtag);
		manager.OnBgCloseEvent += (bgtag) => OnBgClose(bgtag);

		// Passing true also finds components on inactive children, so hidden stage objects get the
		// manager as well.
		var getsobj = gameObject.GetComponentsInChildren<IStageObject>(true);
		for (int i = 0; i < getsobj.Length; i++) {
			getsobj[i].Init(manager);
		}

		bg01.Init(GetBg.GetBgTag);

		// The music handle is kept so that BGMVolume and BGMStop can change it later.
		bgm = AudioController.PlayMusic("semi");
		BGMVolume();
	}

	void ArrowButtonCheck() {
		back.IsActive = !manager.IsBackHide(GetBg.GetBgTag);
		leftarrow.IsActive = !manager.IsLeftArrowHide(GetBg.GetBgTag);
		rightarrow.IsActive = !manager.IsRightArrowHide(GetBg.GetBgTag);
	}

	/// <summary>
	/// The bgtag argument is not read; every check uses the current tag from GetBg.
	/// </summary>
	public void BgMovedEvent(string bgtag) {
		if (back != null) {
			back.IsActive = !manager.IsBackHide(GetBg.GetBgTag);
		}

		if (leftarrow != null) {
			leftarrow.IsActive = !manager.IsLeftArrowHide(GetBg.GetBgTag);
		}

		if (rightarrow != null) {
			rightarrow.IsActive = !manager.IsRightArrowHide(GetBg.GetBgTag);
		}

		bg01.BgSoundEnable(GetBg.GetBgTag);
	}

	/// <summary>
	/// The current tag picks the target, e.g. on "坂" it moves to level "外_空き地" with bg "空き地"; any
	/// other tag does nothing.
	/// </summary>
	void OnLeft(string bgtag) {
		if (GetBg.GetBgTag == "庭") {
			BgMove("家_居間", "居間");
		} else if (GetBg.GetBgTag == "坂") {
			BgMove("外_空き地", "空き地");
		} else if (GetBg.GetBgTag == "商店") {
			BgMove("外_坂", "坂");
		}
	}


	/// <summary>
	/// These moves reverse OnLeft's moves between "坂" and "空き地".
	/// </summary>
	void OnRight(string bgtag) {
		if (GetBg.GetBgTag == "坂") {
			BgMove("家_庭", "庭");
		} else if (GetBg.GetBgTag == "空き地") {
			BgMove("外_坂", "坂");
		}
	}
	/// <summary>
	/// Raised with the stage tag once IMoveBg has unlocked events.
	/// </summary>
	public event Action<string> OnBgMoveFinish;

	void MoveBgBack() {
		if (GetBg.GetBgTag == "雑木林") {
			BgMove("外_空き地", "空き地");
		} else if (GetBg.GetBgTag == "お堂" || GetBg.GetBgTag == "トンネル") {
			BgMove("外_雑木林", "雑木林");
		}
	}

	public void OnBgUpShow(string bgtag) {
		AudioController.Play("up");
		manager.BgUp(bgtag);
	}

	void OnBgShow(string bgtag) {
		if (bgtag == "居間の扇風機") {
			bg01.fan.Up();
		} 
	}

	void OnBgClose(string bgtag) {
		if (bgtag=="居間の扇風機") {
			bg01.fan.UpClose();
		}
	}

	public void OnItemUpShow(string uptag) {
		GetUpScreen.Show(uptag);
	}

	public void OnNoneGetItem() {
		// Random.Range with ints excludes the upper bound, so the tag is "入手不可_1" or "入手不可_2".
		string calltag = PublicMethod.StringBuild("入手不可_", UnityEngine.Random.Range(1, 3));
		manager.TextWindowShow("共通", calltag);
	}

	public IEnumerator IMoveBg(string leveltag, string stagetag) {
		yield return IMoveBg(leveltag, stagetag, null, null);
	}

	public IEnumerator IMoveBg(string leveltag, string stagetag, System.Action fadeevent) {
		yield return IMoveBg(leveltag, stagetag, fadeevent, null);
	}

	/// <summary>
	/// Input stays locked from EventLock(true, true) until one frame after the fade returns.
	/// </summary>
	public IEnumerator IMoveBg(string leveltag, string stagetag, System.Action fadeevent, System.Action fadefinishevent) {
		if (manager.GetTextWindow.IsActive) {
			manager.GetTextWindow.OnClose_NoSound();
		}
		manager.EventLock(true, true);
		// Stopping a "btn_move" that is still playing keeps quick moves from stacking the sound.
		if (AudioController.IsPlaying("btn_move")) {
			AudioController.Stop("btn_move");
		}

		var audioclip = AudioController.Play("btn_move");
		// The fade time is a quarter of the clip length: a 1 s clip gives 0.25 s, and with no clip
		// 0.25 / 4 = 0.0625 s.
		float cliplength = (audioclip != null ? audioclip.clipLength : 0.25f);

		// BgShow and fadeevent run in the callback given to the fade, not after it.
		yield return CameraFade.Trans(cliplength / 4f, 0f, movecolor, () => {
			BgShow(leveltag, stagetag);
			if (fadeevent != null) fadeevent();
		});
		yield return null;
		manager.EventLock(false, true);
		ismove = false;
		if (fadefinishevent != null) fadefinishevent();
		if (OnBgMoveFinish != null) OnBgMoveFinish(stagetag);
	}

	/// <summary>
	/// manager.BgMove runs first so that GetBgTag already returns the new tag for the button, sound
	/// and volume updates that follow; any open up screen is closed and the bottom toolbar is
	/// hidden.
	/// </summary>
	public void BgShow(string leveltag, string stagetag) {
		manager.BgMove(leveltag, stagetag);
		GetUI.ToolBar.SetLocation(stagetag);
		BgMovedEvent(stagetag);
		if (manager.IsBgUp) {
			manager.AllBgUpClose();
			GetUI.ToolBar.IsToolBarActive(ToolBarType.Bottom, false);
		}
		ArrowButtonCheck();
		manager.BgMovedEvent(stagetag);
		BGMVolume();
	}

	void BgMove(string leveltag, string bgtag) {
		if (ismove) return;
		ismove = true;
		CoroutineCommon.Start(IMoveBg(leveltag, bgtag));
	}

	/// <summary>
	/// Runs once per savetag in the Session: the flag is set before the text shows, so later calls
	/// do nothing. An empty or null calltag shows a random common "アイテム入手時_1" or "_2" line;
	/// otherwise the stage level tag from Init is used.
	/// </summary>
	public void GetItemSeif(string savetag, string calltag) {
		if (!Session.GetBool(savetag)) {
			Session.SetBool(savetag, true);
			GetUpScreen.AllClose(false);
			manager.AllBgUpClose();
			string leveltag = string.Empty;
			if (string.IsNullOrEmpty(calltag)) {
				leveltag = "共通";
				calltag = PublicMethod.StringBuild("アイテム入手時_", UnityEngine.Random.Range(1, 3));
			} else {
				leveltag = st_leveltag;
			}
			manager.TextWindowShow(leveltag, calltag);
		}
	}

	/// <summary>
	/// Shows the stage line only the first time savetag is seen in the Session.
	/// </summary>
	public void OnceStageSerif(string savetag, string calltag) {
		if (!Session.GetBool(savetag)) {
			Session.SetBool(savetag, true);
			manager.TextWindowShow_Stage(calltag);
		}

	}

	public IEnumerator IInputSerif(bool issuccess) {
		string calltag = issuccess ? "入力_正解_" : "入力_間違う_";
		calltag = PublicMethod.StringBuild(calltag, UnityEngine.Random.Range(1, 3));

		yield return manager.TextWindowEventShow("共通", calltag);
	}

	public IEnumerator IInputSerif() {
		string calltag = "入力_正解_";
		calltag = PublicMethod.StringBuild(calltag, UnityEngine.Random.Range(1, 3));

		yield return manager.TextWindowEventShow("共通", calltag);
	}

	public void OnSerif_Stage(string calltag) {
		manager.TextWindowShow_Stage(calltag);
	}
	public void OnSerif_Common(string calltag) {
		manager.TextWindowShow_Common(calltag);
	}

	public void SoundPlay(string audioid) {
		AudioController.Play(audioid);
	}

	/// <summary>
	/// Volume is 0.6 on "居間", 0.4 on "トンネル" and 1 elsewhere.
	/// </summary>
	void BGMVolume() {
		string bgtag = GetBg.GetBgTag;
		float volume = 1;
		if (bgtag=="居間") {
			volume = 0.6f;
		} else if (bgtag=="トンネル") {
			volume = 0.4f;
		}

		if (bgm!=null) {
			bgm.volume = volume;
		}
	}

	public void BGMStop() {
		bgm.Stop(0.2f);
		if (GetBg.GetBgTag=="居間") {
			AudioController.Stop("bell",0.2f);
		}
	}

	/// <summary>
	/// Waits the clip length plus waittime, e.g. a 2 s clip with the default gives 2.5 s; with no
	/// clip it waits only 0.5 s.
	/// </summary>
	public IEnumerator IAudioLengthWait(string audiotag) {
		yield return IAudioLengthWait(audiotag, 0.5f);
	}

	public IEnumerator IAudioLengthWait(string audiotag, float waittime) {
		float cliplength = waittime;
		var audio = AudioController.Play(audiotag);
		if (audio != null) {
			cliplength = audio.clipLength + waittime;
		}
		yield return CoroutineCommon.Wait(cliplength);
	}

	#region bg01
	/// <summary>
	/// Events stay locked until Bg01Fan_AnimaFinish releases them.
	/// </summary>
	public void OnBg01_Fan() {
		manager.EventLock(true, true);
		bg01.fan.Switch();
	}

	public void Bg01Fan_AnimaFinish() {
		// The unlock is deferred through CoroutineCommon.Wait instead of happening at once.
		CoroutineCommon.Wait(() => {
			manager.EventLock(false, true);
		});
	}

	public void OnBg01_Rimside() {
		BgMove("家_庭", "庭");
	}

	public void OnBg01_Box() {
		OnBgUpShow("居間の箱");
	}

	public void OnBg01_Calendar() {
		OnBgUpShow("居間のカレンダー");
		manager.TextWindowShow_Common("カレンダー");
	}
	#endregion

	#region bg02

	public void OnBg02_Laundry() {
	}

	public void OnBg02_MorningGlory() {
	}

	public void OnBg02_Gate() {
		BgMove("外_坂", "坂");
	}
	#endregion

	#region bg03

	public void OnBg03_Stairs() {
		BgMove("外_商店", "商店");
	}
	#endregion

	#region bg05

	public void OnBg05_WireMesh() {
		BgMove("外_雑木林", "雑木林");
	}

	#endregion

	#region bg06

	public void OnBg06_Bush() {
		BgMove("外_お堂", "お堂");
	}

	public void OnBg06_Rope() {
		BgMove("外_トンネル", "トンネル");
	}
	#endregion

	#region bg07

	public void OnBg07_Torii() {
		OnBgUpShow("お堂の鳥居");
	}
	#endregion
}
