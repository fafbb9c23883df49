/*
 * Runs one escape stage as a chain of tap handlers and coroutines whose progress is shared through
 * Session flags, some of them keyed by the item names passed to GetItem.ItemGet. Items are handed
 * out with ItemGet and shown with GetUpScreen.Show. Later taps test the item's Session flag before
 * consuming it, so most handlers advance only once their prerequisite has happened. Longer steps
 * lock input with EventLock and run text, sounds, tweens or animations in a coroutine. They
 * release the lock one frame after the last text. Cleaning the hall gates the return of the broom,
 * which yields the ramune and then the marble, and using the rope ends the stage through IClear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Malee;
using EscapeSystem;
using StageExtension;
using UI;

public class Stage07 : BaseGameManager
{
	/// <summary>
	/// Scene objects for the pickups. Each one is switched off with IsActive = false once it is
	/// taken. Every entry in cloths stands for the same single cloth pickup.
	/// </summary>
	[System.Serializable]
	public class Item
	{
		[Reorderable]
		public BgObjEventList cloths;
		public BgObjEvent dish;
		public BgObjEvent flower;
		public BgObjEvent riceball;
		public BgObjEvent bloom;
		public UpObjEvent opener;
		public BgObjEvent rope;
	}

	[SerializeField]
	Item item;

	//お堂に書ける Spider
	[SerializeField]
	SpriteGroupTweenAlpha spiderweb;

	//お堂に書ける お供えの汚れ
	[SerializeField]
	SpriteGroupTweenAlpha offeringdirt;

	//使用項目１にするスプライトレンダラ
	[SerializeField]
	[Reorderable]
	SpriteRenderList bghallparts;

	//おにぎり皿
	[SerializeField]
	BgObjEvent riceballdish;

	//花
	[SerializeField]
	BgObjEvent flower;

	//ラムネアニメーター
	[SerializeField]
	Animator ramune_anima;

	//ラムネパーツ
	[SerializeField]
	[Reorderable]
	UpObjEventList ramuneparts;

	//反転少女・反転少年→ビー玉事象用
	[SerializeField]
	BgObjEvent bgboys;

	//屋根から降りてこれるようになるはしごロープ
	[SerializeField]
	SpriteRenderer bgrope;

	//Stageの汎用振る舞い
	StageBehavior stagebehavior;

	/// <summary>
	/// Runs the base initialisation first. It then sets the starting background, places the toolbar
	/// and initialises the StageBehavior on the same GameObject, before any event handler is
	/// subscribed.
	/// </summary>
	protected override IEnumerator IInit()
	{
		yield return base.IInit();

		//背景を初期位置に
		BgMove("外_お堂", "お堂");

		//アイテムボックスの位置を自身に合わせた物にする
		GetToolBar.SetLocation();

		//StateMachine的役割Behavior初期化
		stagebehavior = gameObject.GetComponent<StageBehavior>();
		// stagebehavior is assigned only here, so IAudioLengthWait, BGMStop and every other
		// StageBehavior call in this class needs IInit to have run first. If GetComponent found no
		// StageBehavior, this Init call would throw a NullReferenceException.
		stagebehavior.Init(this);

		//汎用系のイベントを設定
		if (fadetime > 0 && clearanima)
		{
			// The clear fade is prepared only when fadetime is positive and clearanima is set,
			// with EventStart as its follow-up. IClear tests the same condition to choose between
			// FadeStart and a direct EventStart.
			GetClear.FadeInit(fadetime, GetClear.EventStart);
		}

		//クリア演出前
		GetClear.OnShow += IClean;

		//背景が上に上がったと検出して起こる自身用のイベント
		OnBgShowEvent += OnBgShow;

		//背景が下に下がったと検出して起こる自身用のイベント
		OnBgCloseEvent += OnBgClose;
	}

	/// <summary>
	/// Every tool stays locked through the base fade, a 2 second wait and the opening text, and is
	/// unlocked one frame later.
	/// </summary>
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
		// Subscribed to GetClear.OnShow. It runs the dust-clean sequence, waits one frame and only
		// then invokes the continuation, if one was passed.
		yield return IDustClean();

		yield return null;
		if (action != null)
		{
			action();
		}
	}

	/// <summary>
	/// Ending sequence, started at the end of IUseRope. It waits briefly, closes the up views and
	/// held items, plays the closing text with all tools locked, then stops the music and hands
	/// over to the clear screen.
	/// </summary>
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

		// AdManager.Instance is checked for null first, so the ending still proceeds when no ad
		// manager exists.
		if (AdManager.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
		}

		stagebehavior.BGMStop();

		yield return null;
		if ((fadetime > 0) && (clearanima))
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
	}

	void SetItemUpSerif()
	{
	}

	//いろんなイベント
	#region イベント・アイテム
	public void OnGetCloth()
	{
		// All cloth objects represent one pickup, so every one is hidden before the single cloth
		// item is granted.
		for (int i = 0; i < item.cloths.Count; i++)
		{
			item.cloths[i].IsActive = false;
		}

		GetItem.ItemGet("item_64(cloth)1", "雑巾", true);
		GetUpScreen.Show("雑巾");
		TextWindowShow_Stage("雑巾ゲット");
	}

	public void OnGetDirtyDish()
	{
		// OnRiceBall reads st7_dirtdish_get to switch from the common rice-ball text to the
		// dirty-dish hint.
		Session.SetBool("st7_dirtdish_get", true);

		item.dish.IsActive = false;
		// Activating riceballdish makes it available to OnRiceBallDish, which later renders it and
		// disables its collider once the dish is placed.
		riceballdish.IsActive = true;

		GetItem.ItemGet("item_64(dish_dirt)", "汚れた皿", true);
		GetUpScreen.Show("汚れた皿");
		TextWindowShow_Stage("お皿（汚）ゲット");
	}

	public void OnGetFlower()
	{
		item.flower.IsActive = false;

		GetItem.ItemGet("item_64(flower)", "花", true);
		GetUpScreen.Show("花");
		TextWindowShow_Stage("お花ゲット");
	}

	/// <summary>
	/// Handles whichever item is held at the river. The cloth flag is tested first, so when both
	/// flags are set this tap washes only the cloth.
	/// </summary>
	public void OnRiver()
	{
		if(Session.GetBool("雑巾"))
		{
			GetItem.ItemUsed("雑巾");
			GetUpScreen.RemoveUpObj("雑巾");
			EventLock(true);
			StartCoroutine(IGetCloth());
		}
		else if(Session.GetBool("汚れた皿"))
		{
			// st7_wash_dish is set before the wash sound plays, so OnRiceBall treats the dish as
			// clean from this tap on.
			Session.SetBool("st7_wash_dish", true);

			GetItem.ItemUsed("汚れた皿");
			GetUpScreen.RemoveUpObj("汚れた皿");
			EventLock(true);
			StartCoroutine(IGetDish());
		}
	}

	//雑巾濡らし→濡れた雑巾
	IEnumerator IGetCloth()
	{
		//川が流れる音→洗い終わり
		yield return stagebehavior.IAudioLengthWait("wash");

		// The wet cloth is granted only after the wash sound has played to its end.
		GetItem.ItemGet("item_64(cloth)2", "濡れた雑巾", true);
		GetUpScreen.Show("濡れた雑巾");
		yield return TextWindowEventShow_Stage("雑巾（濡）ゲット");

		// The lock is asserted again and held for one more frame, so input stays blocked until the
		// frame after the text closes.
		EventLock(true);
		yield return null;
		EventLock(false);
	}

	//皿洗い→綺麗な皿、コレを使ってお堂を治す
	IEnumerator IGetDish()
	{
		//川が流れる音
		yield return stagebehavior.IAudioLengthWait("wash");

		GetItem.ItemGet("item_64(dish)", "綺麗な皿", true);
		GetUpScreen.Show("綺麗な皿");
		yield return TextWindowEventShow_Stage("お皿（洗）ゲット");

		EventLock(true);
		yield return null;
		EventLock(false);
	}

	//おにぎりタップ
	public void OnRiceBall()
	{
		// Three states by flag. With no dirty dish taken, the common text plays. With the dish
		// taken but unwashed, a hint plays. After washing, the clean dish is exchanged for the
		// rice-ball dish.
		if(!Session.GetBool("st7_dirtdish_get"))
		{
			TextWindowShow_Common("おにぎりタップ");
		}
		else if(!Session.GetBool("st7_wash_dish"))
		{
			TextWindowShow_Stage("お皿（汚）でおにぎりタップ");
		}
		else
		{
			GetItem.ItemUsed("綺麗な皿");
			GetUpScreen.RemoveUpObj("綺麗な皿");
			item.riceball.IsActive = false;

			GetItem.ItemGet("item_64(dish_riceball)", "おにぎり皿", true);
			GetUpScreen.Show("おにぎり皿");
			TextWindowShow_Stage("おにぎりゲット");
		}
	}

	//商店のおばさんタップ
	public void OnShopAunt()
	{
		// Order for returning the broom. Before it is bought, the common text plays. While the
		// hall is not yet clean, a not-done text plays. The first tap after cleaning runs
		// IUsedBloom, and later taps show the normal shop text.
		if(!Session.GetBool("st7_bloom_get"))
		{
			TextWindowShow_Common("商店のおばさん");
		}
		else if(!Session.GetBool("st7_bg7_clean"))
		{
			TextWindowShow_Stage("箒返す（未）");
		}
		else if(!Session.GetBool("st7_bloom_used"))
		{
			// The flag is set before the coroutine starts, so any later call takes the last branch
			// and never starts the return sequence twice.
			Session.SetBool("st7_bloom_used", true);
			EventLock(true);
			StartCoroutine(IUsedBloom());
		}
		else
		{
			TextWindowShow_Stage("商店のおばさん");
		}
	}

	//箒売るよー→商店おばさんタップで使用
	public void OnGetBloom()
	{
		// Runs once only. It sets st7_bloom_get and turns off the broom's collider, but the sprite
		// stays visible until IGetBloom has played the borrowing text.
		if(!Session.GetBool("st7_bloom_get"))
		{
			item.bloom.IsColl = false;
			Session.SetBool("st7_bloom_get", true);

			EventLock(true);
			StartCoroutine(IGetBloom());
		}
	}

	//おばさん箒買ってゲット
	IEnumerator IGetBloom()
	{
		yield return TextWindowEventShow_Stage("箒借りるイベント");

		item.bloom.IsRender = false;

		GetItem.ItemGet("item_64(broom)", "箒", true);
		GetUpScreen.Show("箒");
		EventLock(true);
		yield return TextWindowEventShow_Stage("箒ゲット");

		EventLock(true);
		yield return null;
		EventLock(false);
	}

	//箒タップ
	public void OnUseBloom(Collider2D coll)
	{
		// Tapping the web without the broom does nothing. With the broom, the collider is disabled
		// so this clean can't run twice, and st7_bg7_bloomclean records the step for the hall
		// completion checks.
		if(!Session.GetBool("箒"))
		{
			return;
		}

		coll.enabled = false;
		Session.SetBool("st7_bg7_bloomclean", true);
		GetItem.ItemUsedToFrame("箒");
		EventLock(true);

		// The tween interval is taken from the clip length of the clean sound started here, tying
		// the web fade to that sound.
		spiderweb.interval = AudioController.Play("clean").clipLength;
		spiderweb.Play();
	}

	public void SpiderWebTweenFinish()
	{
		StartCoroutine(ISpiderWebTweenFinish());
	}

	IEnumerator ISpiderWebTweenFinish()
	{
		// Each hall step ends with its own check. The broom flag was already set in OnUseBloom, so
		// only the other three flags are tested here. Whichever step completes last sets
		// st7_bg7_clean, which OnShopAunt needs before the broom can be returned.
		if(Session.GetBool("st7_riceballdish_use") &&
			Session.GetBool("st7_cloth_use") &&
			Session.GetBool("st7_flower_use"))
		{
			Session.SetBool("st7_bg7_clean", true);
			yield return TextWindowEventShow_Stage("お堂完了");
			EventLock(true);
		}

		yield return null;
		EventLock(false);
	}

	IEnumerator IUsedBloom()
	{
		// The broom reappears at the shop before it is removed from the player's items.
		item.bloom.IsRender = true;

		//おばさんにお返し
		GetItem.ItemUsed("箒");
		GetUpScreen.RemoveUpObj("箒");
		yield return TextWindowEventShow_Stage("箒返す（完）");
		EventLock(true);

		//ラムネゲット
		GetItem.ItemGet("item_64(ramune)1", "ラムネ", true);
		GetUpScreen.Show("ラムネ");
		yield return TextWindowEventShow_Stage("ラムネゲット");

		EventLock(true);
		yield return null;
		EventLock(false);
	}

	/// <summary>
	/// Shared consumer for hall items. It returns false with no side effects when the item's flag
	/// is unset. Otherwise it closes any open text silently, consumes the item and, for an index
	/// above 0, enables bghallparts[index - 1]. Index 0 (cloth) enables nothing, index 1 enables
	/// bghallparts[0] and index 2 enables bghallparts[1].
	/// </summary>
	bool UseHallItem(string itemtag, int index)
	{
		if(!Session.GetBool(itemtag))
		{
			return false;
		}

		if(GetTextWindow.IsActive)
		{
			GetTextWindow.OnClose_NoSound();
		}
		GetItem.ItemUsed(itemtag);
		GetUpScreen.RemoveUpObj(itemtag);

		if(index != 0)
		{
			bghallparts[index - 1].enabled = true;
		}

		return true;
	}

	//濡れた雑巾、おにぎり皿、花タップ
	public void OnUseCloth()
	{
		// The cloth uses index 0, so no hall part is enabled. Its visible effect is the
		// offering-dirt fade, which is timed to the clean sound like the web fade.
		if(UseHallItem("濡れた雑巾", 0))
		{
			Session.SetBool("st7_cloth_use", true);
			EventLock(true);

			offeringdirt.interval = AudioController.Play("clean").clipLength;
			offeringdirt.Play();
		}
	}

	public void OfferingDirtTweenFinish()
	{
		StartCoroutine(IOfferingDirtTweenFinish());
	}

	IEnumerator IOfferingDirtTweenFinish()
	{
		// Tests the three flags other than the cloth's, since OnUseCloth has already set that one.
		if(Session.GetBool("st7_bg7_bloomclean") &&
			Session.GetBool("st7_riceballdish_use") &&
			Session.GetBool("st7_flower_use"))
		{
			Session.SetBool("st7_bg7_clean", true);
			yield return TextWindowEventShow_Stage("お堂完了");
			EventLock(true);
		}

		yield return null;
		EventLock(false);
	}

	public void OnRiceBallDish()
	{
		if(UseHallItem("おにぎり皿", 1))
		{
			Session.SetBool("st7_riceballdish_use", true);

			AudioController.Play("put");
			riceballdish.IsRender = true;
			riceballdish.IsColl = false;
			// The dish has no tween, so the completion check runs right away.
			StartCoroutine(IOdouCleanFinish());
		}
	}

	public void OnUseFlower()
	{
		if(UseHallItem("花", 2))
		{
			Session.SetBool("st7_flower_use", true);

			flower.IsRender = true;
			flower.IsColl = false;
			StartCoroutine(IOdouCleanFinish());
		}
		else
		{
			// When no flower is held, the vase text plays instead, unlike the cloth and dish
			// handlers, which stay silent.
			TextWindowShow_Stage("花瓶部分タップ");
		}
	}

	IEnumerator IOdouCleanFinish()
	{
		// Tests all four flags because it can run straight after either the dish or the flower
		// placement.
		if(Session.GetBool("st7_bg7_bloomclean") &&
			Session.GetBool("st7_riceballdish_use") &&
			Session.GetBool("st7_cloth_use") &&
			Session.GetBool("st7_flower_use"))
		{
			Session.SetBool("st7_bg7_clean", true);
			EventLock(true);
			yield return TextWindowEventShow_Stage("お堂完了");
			EventLock(true);
		}

		yield return null;
		EventLock(false);
	}

	//飲み終わったラムネタップ→パカするUp
	public void OnRamuneRelease()
	{
		// Once the ramune has been drunk, its first part is hidden and the opener on the up screen
		// becomes tappable.
		ramuneparts[0].IsActive = false;
		item.opener.IsColl = true;
	}

	public void OnGetOpener()
	{
		// Makes the second ramune part tappable and swaps the held ramune's texture before
		// granting the opener.
		ramuneparts[1].IsColl = true;
		item.opener.IsActive = false;
		GetItem.ItemTexChange("item_64(ramune)2", "ラムネ");

		GetItem.ItemGet("item_64(opener)", "玉抜き", true);
		GetUpScreen.Show("玉抜き");
		TextWindowShow_Stage("玉抜きゲット");
	}

	//ラムネ開けはUpアイテムタップではない
	public void OnUseOpener()
	{
		// Does nothing without the opener. Otherwise it consumes the opener, hides the second
		// ramune part and plays the open animation.
		if(!Session.GetBool("玉抜き"))
		{
			return;
		}

		if(GetTextWindow.IsActive)
		{
			GetTextWindow.OnClose_NoSound();
		}
		GetItem.ItemUsed("玉抜き");
		GetUpScreen.RemoveUpObj("玉抜き");
		EventLock(true);

		ramuneparts[1].IsActive = false;
		ramune_anima.Play("open");
	}

	public void RamuneAnimaFinish(string eventtag)
	{
		// Dispatches on the animation event tag. The open and drink tags play sounds, the two
		// drink tags also show text with the lock held, and blueball starts the marble handover.
		// Any other tag is ignored.
		if(eventtag == "open")
		{
			AudioController.Play("cup");
		}
		else if(eventtag == "drinkstart")
		{
			AudioController.Play("drink");
			TextWindowShow(st_leveltag, "ラムネ飲み始め");
			EventLock(true);
		}
		else if(eventtag == "drinkend")
		{
			TextWindowShow(st_leveltag, "ラムネ飲み終わり");
			EventLock(true);
		}
		else if(eventtag == "blueball")
		{
			StartCoroutine(IRamuneBlueBallAnimaFinish());
		}
	}

	//ラムネ瓶からビー玉が出た
	IEnumerator IRamuneBlueBallAnimaFinish()
	{
		yield return TextWindowEventShow_Stage("ビー玉ゲット前");
		EventLock(true);

		// The ramune is removed inside the callback passed to CameraFade.Trans, and the marble is
		// granted only after that fade returns.
		yield return CameraFade.Trans(0.5f, 1f, () =>
		{
			GetItem.ItemUsed("ラムネ");
			GetUpScreen.RemoveUpObj("ラムネ");
		});

		GetItem.ItemGet("item_64(ramune_glass_ball)", "ビー玉(青)", true);
		GetUpScreen.Show("ビー玉(青)");
		EventLock(true);

		yield return TextWindowEventShow_Stage("ビー玉ゲット後");
		EventLock(true);

		yield return null;
		EventLock(false);
	}

	//少女ボーイ
	public void OnGirl()
	{
		// bgboys.IsActive doubles as the done flag. Once the marble has been given, only the
		// after-talk text plays. Before that, the plain girl text plays unless the marble is held.
		if (bgboys.IsActive)
		{
			TextWindowShow_Stage("少女（会話後）");
		}
		else if (!Session.GetBool("ビー玉(青)"))
		{
			TextWindowShow_Stage("少女");
		}
		else
		{
			if (GetTextWindow.IsActive)
			{
				GetTextWindow.OnClose_NoSound();
			}
			bgboys.IsActive = true;
			GetItem.ItemUsed("ビー玉(青)");
			GetUpScreen.RemoveUpObj("ビー玉(青)");
			EventLock(true);

			StartCoroutine(IUseBlueBall());
		}
	}

	//ビー玉会話
	IEnumerator IUseBlueBall()
	{
		yield return TextWindowShow_Stage("ビー玉使用");
		EventLock(true);

		yield return null;
		EventLock(false);
	}

	public void OnBoy()
	{
		// The first tap sets st7_boy_event and runs the dialog, which ends by making the rope
		// tappable. Later taps repeat the after-talk line.
		if (!Session.GetBool("st7_boy_event"))
		{
			Session.SetBool("st7_boy_event", true);
			EventLock(true);

			StartCoroutine(IBoyEvent());
		}
		else
		{
			TextWindowShow_Stage("空き地少年（会話後）");
		}
	}

	IEnumerator IBoyEvent()
	{
		yield return TextWindowShow_Stage("空き地少年");
		EventLock(true);

		yield return null;

		//ビーのイベントが終わったら、ロープのタップ
		item.rope.IsColl = true;
		EventLock(false);
	}

	public void OnGetRope()
	{
		item.rope.IsActive = false;

		GetItem.ItemGet("item_64(rope)", "ロープ", true);
		GetUpScreen.Show("ロープ");
		TextWindowShow_Stage("ロープゲット");
	}

	public void OnUseRope()
	{
		// Without the rope, the common ladder text plays. With it, the rope sequence starts and
		// leads into IClear.
		if(!Session.GetBool("ロープ"))
		{
			TextWindowShow_Common("はしごタップ");
			return;
		}

		EventLock(true);
		StartCoroutine(IUseRope());
	}

	IEnumerator IUseRope()
	{
		yield return TextWindowEventShow_Stage("ロープ使用");
		EventLock(true);

		yield return stagebehavior.IAudioLengthWait("rope");
		GetItem.ItemUsed("ロープ");
		// The background rope appears only after the rope sound finishes, and the ending starts
		// one frame later.
		bgrope.enabled = true;
		EventLock(true);

		yield return null;

		//クリア演出へ
		StartCoroutine(IClear());
	}
	#endregion
}
