/*
 * Drives a stage scene. Start runs IInit to wire up the UI, background, close-up, item and input
 * managers, then plays the optional prison effect, uncovers the CameraFade cover and runs
 * IFadeEnd. Update passes taps to InputEventTrigger only after setup, outside an event lock, and
 * when no fade is running. The public methods forward background moves, background close-ups, the
 * conversation window and locks to the managers, and keep the toolbar buttons in step. Overrides
 * of IInit still need the base routine, because it sets st_leveltag and initialises every manager.
 */
using System;
using System.Collections;
using EscapeSystem;
using UI;
using UnityEngine;

/// <summary>
/// ステージの進行の基底。開始(IInit)→フェードイン→IFadeEnd、入力、背景の移動とアップ、
/// アップ画面、会話ウィンドウ、入力ロック、クリア演出の呼び出しをまとめる。
/// ステージの GameObject に StageBehavior と一緒に付ける。
/// </summary>
public class BaseGameManager : MonoBehaviour {
	[SerializeField] BgObjManager bgobjmanager;
	[SerializeField] UpScreenManager upscreenmanager;
	[SerializeField] ItemManager itemmanager;
	[SerializeField] CameraController cameracontroller;
	[SerializeField] UIManager uimanager;
	[SerializeField] UITextWindow textwindow;
	[SerializeField] UIHint hint;
	[SerializeField] InputEventTrigger inputtrigger;
	[SerializeField] PrisonEffect prison;	// 開始時のステージ番号と鎖の演出

	[SerializeField] protected float fadetime;	// クリア時の暗転の時間（0 なら暗転なし）
	[SerializeField] protected bool clearanima;	// クリア時の暗転演出をするか
	[SerializeField] GameObject dust;	// クリア時のほこり演出
	[SerializeField] float dusttime = 1f;

	/// <summary>
	/// Set only by EventLock. Locks do not nest, so a single false lifts the lock however many
	/// locks were set.
	/// </summary>
	bool iseventlock;

	public event Action<string> OnBgShowEvent;
	public event Action<string> OnBgCloseEvent;

	// 会話データのステージのレベル（"st1"～"st8"）
	protected string st_leveltag { get; private set; }
	/// <summary>
	/// Becomes true once IInit has finished. Update ignores input until then.
	/// </summary>
	protected bool IsInit { get; private set; }

	public BgObjManager GetBgObj { get { return bgobjmanager; } }
	public UpScreenManager GetUpScreen { get { return upscreenmanager; } }
	public ItemManager GetItem { get { return itemmanager; } }
	public CameraController GetCameraCon { get { return cameracontroller; } }
	public UIManager GetUIManager { get { return uimanager; } }
	public UITextWindow GetTextWindow { get { return textwindow; } }
	public UIToolBar GetToolBar { get { return uimanager.ToolBar; } }
	public UIStageClear GetClear { get { return uimanager.GetStageClear; } }
	public UIMenu GetMenu { get { return uimanager.GetMenu; } }
	public UIHint GetHint { get { return hint; } }

	// アップ画面の枠（アップカメラ）
	protected UpCamera upframe { get { return cameracontroller.GetUpCamera; } }

	protected IEnumerator Start() {
		// Sets the cover fully opaque (alpha 1) before setup, unless a locked transition already
		// holds the cover.
		if (!CameraFade.IsFadeLock) CameraFade.SetCameraActive(true);
		yield return StartCoroutine(IInit());
		IsInit = true;
		if (prison != null) {
			prison.Init();
			yield return prison.AnimaEffect();
		}
		// Clearing the lock releases the waiting CameraFade.Trans, which then fades the cover out.
		// Waiting on IsActive makes IFadeEnd run only after that fade ends.
		if (CameraFade.IsFadeLock) {
			CameraFade.IsFadeLock = false;
			yield return new WaitWhile(() => CameraFade.IsActive);
		} else {
			// Mode.Out targets alpha 0 and uncovers the screen over one second.
			yield return CameraFade.Start(CameraFade.Mode.Out, 1f);
		}
		yield return StartCoroutine(IFadeEnd());
	}

	protected virtual void Update() {
		// 初期化前・ロック中・フェード中はタップを受け付けない
		if (!IsInit || iseventlock || CameraFade.IsActive) return;
		inputtrigger.InputUpdate();
	}

	protected virtual IEnumerator IInit() {
		// Clears every play flag, so items held in an earlier stage start out unheld.
		Session.Clear();
		// For scene Stage03 this gives "st3". Outside a stage scene it gives "st0".
		st_leveltag = SceneMerge.GetActiveSceneID("st");
		uimanager.Init(this);
		bgobjmanager.Init(this);
		upscreenmanager.Init(this, ItemUpEvent);
		itemmanager.Init(this);
		// The close-up camera starts hidden. BgObjManager.IsColl reads this flag to block taps on
		// the background.
		upframe.IsActive = false;
		GetToolBar.Bottombar.BgUpClose.SetEvent(OnBgUpClose);
		GetToolBar.Topbar.Menu.SetEvent(OnMenu);
		if (hint != null) hint.Init();
		inputtrigger.Init(this);
		yield break;
	}

	protected virtual IEnumerator IFadeEnd() {
		// Skipped when AdManager.Instance is null.
		if (AdManager.Instance != null) {
			AdManager.Instance.BannerShow("上段バナー");
			AdManager.Instance.BannerShow("下段バナー");
		}
		yield break;
	}

	protected virtual void OnMenu() {
		GetMenu.OnMenu();
	}

	#region 背景
	// すぐに背景を切り替える（フェードや音は StageBehavior 側）
	public void BgMove(string leveltag, string bgtag) {
		bgobjmanager.Move(leveltag, bgtag);
	}

	// 背景を移動した後に呼ばれる
	public virtual void BgMovedEvent(string bgtag) {
	}

	public bool IsBackHide(string bgtag) {
		return IsNone(bgtag, bg => bg.back);
	}

	public bool IsLeftArrowHide(string bgtag) {
		return IsNone(bgtag, bg => bg.left);
	}

	public bool IsRightArrowHide(string bgtag) {
		return IsNone(bgtag, bg => bg.right);
	}

	/// <summary>
	/// A tag with no background entry counts as hidden, and so does an empty or null route. For
	/// example, a background whose left is "" hides the left arrow.
	/// </summary>
	bool IsNone(string bgtag, Func<BgObjManager.BgData, string> route) {
		BgObjManager.BgData bg = bgobjmanager.Find(bgtag);
		return bg == null || string.IsNullOrEmpty(route(bg));
	}

	public void StageLeftMove(string bgtag) {
		// Expects bgtag to exist and to have a left route. IsLeftArrowHide tells when it does not.
		StageMove(bgobjmanager.Find(bgtag).left);
	}

	public void StageRightMove(string bgtag) {
		StageMove(bgobjmanager.Find(bgtag).right);
	}

	/// <summary>
	/// Closes every close-up first, because Move activates the new background only when no close-up
	/// is open. It then refreshes the toolbar location and calls the BgMovedEvent hook.
	/// </summary>
	void StageMove(string bgtag) {
		BgObjManager.BgData bg = bgobjmanager.Find(bgtag);
		AllBgUpClose();
		BgMove(bg.leveltag, bg.bgtag);
		GetToolBar.SetLocation();
		BgMovedEvent(bg.bgtag);
	}
	#endregion

	#region 背景のアップ
	public bool IsBgUp {
		get { return bgobjmanager.IsUp; }
	}

	public void BgUp(string bgtag) {
		// Does nothing when the tag has no entry, so neither the close button nor OnBgShowEvent
		// fires.
		if (!bgobjmanager.Up(bgtag)) return;
		GetToolBar.Bottombar.BgUpClose.SetActive(true);
		if (OnBgShowEvent != null) OnBgShowEvent(bgtag);
	}

	// 一番手前の背景のアップを閉じる（閉じるボタン）
	public void OnBgUpClose() {
		if (!IsBgUp) return;
		string bgtag = bgobjmanager.UpClose();
		// The close button stays visible while more close-ups remain stacked. OnBgCloseEvent
		// receives the tag of the one just closed.
		if (!IsBgUp) GetToolBar.Bottombar.BgUpClose.SetActive(false);
		if (OnBgCloseEvent != null) OnBgCloseEvent(bgtag);
	}

	public void AllBgUpClose() {
		while (IsBgUp) OnBgUpClose();
	}
	#endregion

	#region アップ画面
	// アップ画面の閉じるボタン
	public void UpScreenClose() {
		upscreenmanager.Close();
	}

	// アップ画面を開いた時に呼ばれる
	protected virtual void ItemUpEvent(string itemuptag) {
	}
	#endregion

	#region 会話
	public Coroutine TextWindowShow(string leveltag, string calltag) {
		return textwindow.OnShow(leveltag, calltag);
	}

	public Coroutine TextWindowShow_Stage(string calltag) {
		return TextWindowShow(st_leveltag, calltag);
	}

	public Coroutine TextWindowShow_Common(string calltag) {
		// Common lines are stored under the level tag "共通" rather than the stage tag.
		return TextWindowShow("共通", calltag);
	}

	// 最後まで送られるまで待てる
	public Coroutine TextWindowEventShow(string leveltag, string calltag) {
		return textwindow.OnEventShow(leveltag, calltag);
	}

	public Coroutine TextWindowEventShow_Stage(string calltag) {
		return TextWindowEventShow(st_leveltag, calltag);
	}
	#endregion

	#region ロック
	// 演出中のタップを止め、下のツールバーを隠す（istoolbar が false ならツールバーはそのまま）
	public void EventLock(bool islock, bool istoolbar = true) {
		iseventlock = islock;
		if (istoolbar) GetToolBar.IsToolBarActive(ToolBarType.Bottom, !islock);
	}

	// 指定のツールバーを隠してタップを止める、または戻す
	public void EventLock(ToolBarType type, bool islock) {
		// Always toggles the given toolbar. Unlocking must pass the same type to show that toolbar
		// again.
		iseventlock = islock;
		GetToolBar.IsToolBarActive(type, !islock);
	}
	#endregion

	// クリア時のほこり演出
	protected IEnumerator IDustClean() {
		// Does nothing without a dust object. Otherwise the dust shows for dusttime seconds, 1 by
		// default.
		if (dust == null) yield break;
		dust.SetActive(true);
		yield return CoroutineCommon.Wait(dusttime);
		dust.SetActive(false);
	}
}
