/*
 * Runs a second escape stage in the same pattern. Tap handlers test Session flags and item names,
 * hand out or consume items through GetItem and GetUpScreen, and run text, sound, tween and
 * animation steps in coroutines under EventLock. The stick knocks the ball off the roof for the
 * baseball boy, placing the beer case opens up the roof box, and the loupe shows the wall text.
 * Submitting doorlock_answer to the 3D text lock starts the ending: the unlock sound, the door
 * animation, a last fade, the closing text and a CameraFade transition with the "ED" target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Malee;
using EscapeSystem;
using StageExtension;
using UI;

public class Stage08 : BaseGameManager
{
	/// <summary>
	/// Scene objects for the pickups. boxs and signs each hold several objects for one pickup, and
	/// all of them are hidden together when it is taken.
	/// </summary>
	[System.Serializable]
	public class Item
	{
		public BgObjEvent treebow;
		public BgObjEvent ball;
		public BgObjEvent beercase;
		public UpObjEvent loupe;
		[Reorderable]
		public BgObjEventList boxs;
		[Reorderable]
		public BgObjEventList signs;
	}

	[SerializeField]
	Item item;

	//木の棒→屋根下ろしアニメーター
	[SerializeField]
	Animator ballanima;

	//05背景野球君(ボール取りに帰る)反転のフェード
	[SerializeField]
	SpriteGroupTweenAlpha bg05boy;

	//屋根にあるビールケース
	[SerializeField]
	SpriteRenderer bgbeercase;

	//ルーペ
	[SerializeField]
	BgObjEvent loupe;

	[SerializeField]
	Text3DLock door_lock;

	/// <summary>
	/// Expected lock text. DoorLockCheck compares each submitted value with it by exact string
	/// equality.
	/// </summary>
	string doorlock_answer = "おもいで";

	//ドアの鍵アニメ
	[SerializeField]
	Animator doorlock_anima;

	//ED最後のフェード
	[SerializeField]
	SpriteGroupTweenAlpha lastfader;

	//Stageの汎用振る舞い
	StageBehavior stagebehavior;

	/// <summary>
	/// Same setup order as the other stage, plus subscribing DoorLockCheck to the lock's OnCheck so
	/// that entered text reaches the ending check.
	/// </summary>
	protected override IEnumerator IInit()
	{
		yield return base.IInit();

		//背景を初期位置に
		BgMove("外_トンネル", "トンネル");

		//アイテムボックスの位置を自身に合わせた物にする
		GetToolBar.SetLocation();

		//StateMachine的役割Behavior初期化
		stagebehavior = gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);

		//汎用系のイベントを設定
		if (fadetime > 0 && clearanima)
		{
			GetClear.FadeInit(fadetime, GetClear.EventStart);
		}

		//クリア演出前
		GetClear.OnShow += IClean;

		//背景が上に上がったと検出して起こる自身用のイベント
		OnBgShowEvent += OnBgShow;

		//背景が下に下がったと検出して起こる自身用のイベント
		OnBgCloseEvent += OnBgClose;

		//鍵認識処理
		door_lock.OnCheck += DoorLockCheck;
	}

	protected override IEnumerator IFadeEnd()
	{
		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		//カーテン全力疾走の後、少し遅らせてからツールチェンジ許可
		yield return base.IFadeEnd();
		yield return CoroutineCommon.Wait(2f);

		//読ませたい項目があるので、カーテン全力疾走の後、読む
		yield return TextWindowEventShow(st_leveltag, "冒頭");

		yield return null;

		//ツールチェンジ許可
		EventLock(ToolBarType.All, false);
	}

	//クリア演出前に掃除をさせたい場合
	IEnumerator IClean(System.Action action)
	{
		yield return IDustClean();

		yield return null;
		if (action != null)
		{
			action();
		}
	}

	IEnumerator IClear()
	{
		//お掃除演出って事で少しばかり間をあける
		yield return CoroutineCommon.Wait(0.5f);

		//間にフェードを挟むと演出変わるなって部分に一旦パス
		//背景戻しちゃいけないって部分あるから、一旦入れてみる
		AllBgUpClose();

		//アイテムを手放す
		GetUpScreen.AllClose(false);

		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		yield return TextWindowEventShow_Stage("末尾");

		//台詞を喋っている途中でアイテムが動くのは綺麗じゃないので、
		//閉じる処理
		GetUpScreen.AllClose(false);

		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		if(AdManager.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
		}

		stagebehavior.BGMStop();

		yield return null;
		if((fadetime > 0) && (clearanima))
		{
			GetClear.FadeStart();
		}
		else
		{
			GetClear.EventStart();
		}
	}

	void OnBgShow(string bgtag)
	{
	}

	void OnBgClose(string bgtag)
	{
		//拡大鏡を閉じたとき、該当文字が見えていたら、文字を非表示にする
		if((bgtag == "トンネルの右壁") && (loupe.IsRender))
		{
			loupe.IsRender = false;
		}
	}

	void SetItemUpSerif()
	{
	}

	#region イベント・アイテム
	public void OnGetTreeBow()
	{
		item.treebow.IsActive = false;

		GetItem.ItemGet("item_64(stick)", "木の棒", true);
		GetUpScreen.Show("木の棒");
		TextWindowShow_Stage("木の棒ゲット");
	}

	//お堂屋根ボールタップ
	public void OnUseTreeBow()
	{
		// Without the stick, the roof line from the st7 text set is reused. With it, the stick is
		// consumed and the down animation starts while the lock stays on.
		if(!Session.GetBool("木の棒"))
		{
			TextWindowShow("st7", "屋根の上");
			return;
		}

		GetItem.ItemUsed("木の棒");
		GetUpScreen.RemoveUpObj("木の棒");
		AudioController.Play("weed");
		EventLock(true);
		ballanima.Play("down");
	}

	//ボール落ちアニメ終わり
	public void BallDownAnimaFinish()
	{
		StartCoroutine(IBallDownAnimaFinish());
	}

	IEnumerator IBallDownAnimaFinish()
	{
		// The fallen ball is activated before the first text, and the up view closes between the
		// two texts.
		item.ball.IsActive = true;

		yield return TextWindowEventShow_Stage("木の枝使用");
		EventLock(true);

		OnBgUpClose();
		EventLock(true);

		yield return TextWindowEventShow_Stage("木の枝使用後");
		EventLock(true);

		yield return null;
		EventLock(false);
	}

	public void OnGetBall()
	{
		item.ball.IsActive = false;

		GetItem.ItemGet("item_64(baseball)", "野球ボール", true);
		GetUpScreen.Show("野球ボール");
		TextWindowShow_Stage("ボールゲット");
	}

	//ボール使用
	public void OnBg05_Boy()
	{
		// The first tap always runs the boy's dialog and sets st8_boy_event, even if the ball is
		// already held. Only later taps with the ball hand it over.
		if(!Session.GetBool("st8_boy_event"))
		{
			Session.SetBool("st8_boy_event", true);
			EventLock(true);
			StartCoroutine(IBg05_BoyEvent());
		}
		else if(Session.GetBool("野球ボール"))
		{
			// The boy's collider is disabled before the handover so the event can't start again.
			bg05boy.IsColl = false;
			GetItem.ItemUsed("野球ボール");
			GetUpScreen.RemoveUpObj("野球ボール");
			EventLock(true);
			StartCoroutine(IUseBall());
		}
		else
		{
			TextWindowShow_Stage("野球少年(会話後)");
		}
	}

	IEnumerator IBg05_BoyEvent()
	{
		yield return TextWindowEventShow_Stage("野球少年");
		EventLock(true);
		yield return null;
		EventLock(false);
	}

	IEnumerator IUseBall()
	{
		yield return TextWindowEventShow_Stage("ボール使用");
		EventLock(true);

		// IUseBall leaves the lock set. It is released by IBg05_BoyTweenFinish one frame after
		// Bg05_BoyTweenFinish is called.
		bg05boy.Play();
	}

	public void Bg05_BoyTweenFinish()
	{
		StartCoroutine(IBg05_BoyTweenFinish());
	}

	IEnumerator IBg05_BoyTweenFinish()
	{
		yield return null;
		EventLock(false);
	}

	//屋根上ビールケース
	public void OnGetBeerCase()
	{
		item.beercase.IsActive = false;

		GetItem.ItemGet("item_64(case)", "ケース", true);
		GetUpScreen.Show("ケース");
		TextWindowShow_Stage("ケースゲット");
	}

	public void OnUseBeerCase()
	{
		// Prevents a double placement by returning when the case isn't held or the roof case
		// sprite is already enabled.
		if(!Session.GetBool("ケース") || bgbeercase.enabled)
		{
			return;
		}

		AudioController.Play("weed");
		GetItem.ItemUsed("ケース");
		GetUpScreen.RemoveUpObj("ケース");
		bgbeercase.enabled = true;
	}

	//屋根上
	public void OnRoof()
	{
		// While the case flag is unset, the roof up view opens. Once it is set, the tap tries to
		// place the case instead.
		if(!Session.GetBool("ケース"))
		{
			stagebehavior.OnBgUpShow("お堂の屋根の上");
		}
		else
		{
			OnUseBeerCase();
		}
	}

	public void OnGetRoofBox()
	{
		// Proceeds when the case is held or already placed. For example, with the case held but
		// not placed and the boxes still active, OnUseBeerCase places it, every box object is
		// hidden and the box is granted. Once boxs[0] is inactive, the roof text plays instead.
		if(!Session.GetBool("ケース") && !bgbeercase.enabled)
		{
			TextWindowShow("st7", "屋根の上");
		}
		else if(item.boxs[0].IsActive)
		{
			OnUseBeerCase();

			for(int i = 0; i < item.boxs.Count; i++)
			{
				item.boxs[i].IsActive = false;
			}

			GetItem.ItemGet("item_64(woodbox)", "箱", true);
			GetUpScreen.Show("箱");
			TextWindowShow_Stage("箱ゲット");
		}
		else
		{
			TextWindowShow("st7", "屋根の上");
		}
	}

	public void OnGetLoupe()
	{
		item.loupe.IsActive = false;

		GetItem.ItemGet("item_64(loupe)", "ルーペ", true);
		GetUpScreen.Show("ルーペ");
		TextWindowShow_Stage("ルーペゲット");
	}

	public void OnBg08_Wall()
	{
		// While the loupe overlay is shown, taps are ignored. OnBgClose hides it when the
		// right-wall view closes, so the wall can be examined again.
		if(loupe.IsRender)
		{
			return;
		}

		if(!Session.GetBool("ルーペ"))
		{
			TextWindowShow_Stage("壁文字部分タップ");
		}
		else
		{
			AudioController.Play("put");
			loupe.IsRender = true;
		}
	}

	public void OnGetSign()
	{
		for(int i = 0; i < item.signs.Count; i++)
		{
			item.signs[i].IsActive = false;
		}

		GetItem.ItemGet("item_64(signboard)", "看板", true);
		GetUpScreen.Show("看板");
		TextWindowShow_Stage("看板ゲット");
	}
	#endregion

	#region エンディング
	void DoorLockCheck(string value)
	{
		// Only an exact match proceeds, and a wrong value changes nothing. On a match,
		// GetClear.SetData runs first, the lock is marked answered and all tools stay locked for
		// the rest of the ending.
		if(value == doorlock_answer)
		{
			GetClear.SetData();

			door_lock.IsAnswer = true;
			EventLock(ToolBarType.All, true);

			StartCoroutine(IDoorLockOpen());
		}
	}

	IEnumerator IDoorLockOpen()
	{
		// Waits for the unlock sound to finish, closes the up view and plays the door animation.
		// IEDStart, started from DoorLockAnimaFinish, continues from there.
		yield return stagebehavior.IAudioLengthWait("lock_open");

		OnBgUpClose();
		EventLock(ToolBarType.All, true);
		doorlock_anima.Play("open");
	}

	//オブジェクトのセットを見たらドアの鍵開けたのでSEなるように
	public void DoorLockAnimaFinish()
	{
		StartCoroutine(IEDStart());
	}

	//EDスタート
	IEnumerator IEDStart()
	{
		//鍵アニメ終わったらガチャンSE
		yield return stagebehavior.IAudioLengthWait("gachan");

		//ドア開いたぞって吹き出し
		yield return TextWindowEventShow_Stage("門開錠");

		//間にフェードを挟むと演出変わるなって部分に一旦パス
		//背景戻しちゃいけないって部分あるから、一旦入れてみる
		AllBgUpClose();

		//アイテムを手放す
		GetUpScreen.AllClose(false);

		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		yield return CoroutineCommon.Wait(0.5f);

		//クリアのにゃー否定したから音消すね
		AudioController.StopMusic(2f);

		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		//フェードインしてから独自EDへ
		lastfader.interval = 1f;
		// The 1 second interval is set just before Play, and LastFaderTweenFinish carries on from
		// there.
		lastfader.Play();
	}

	public void LastFaderTweenFinish()
	{
		StartCoroutine(ILastFaderTweenFinish());
	}

	IEnumerator ILastFaderTweenFinish()
	{
		// The banner is hidden only when an AdManager exists. After half a second, the closing
		// text plays before the tools are locked and the final transition runs.
		if(AdManager.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
		}

		yield return CoroutineCommon.Wait(0.5f);
		yield return TextWindowEventShow_Stage("末尾");

		//ツールチェンジ禁止
		EventLock(ToolBarType.All, true);

		//フェードを挟まなければ押せなくなるように
		CameraFade.IsFadeLock = true;

		//フェードして物語終わり
		yield return CameraFade.Trans(0.5f, "ED", 2f);
	}
	#endregion
}
