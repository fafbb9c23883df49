/*
 * Runs one escape stage as a trade chain that ends in the clear sequence. A scoop lets the player
 * dig out a toy box and a card, and a color lock opens the box to give a red marble. The marble
 * goes to the girl for a memo, the memo to the mother for a mosquito coil, and the coil to the
 * father; after the smoke animation he gives a spray. The spray on the bush stops the insect
 * particles and starts IClear. Session flags record which trades are done, and EventLock blocks
 * input while each coroutine or tween runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using StageExtension;
using UI;
public class Stage06 : BaseGameManager
{
	[SerializeField]
	Item item = null;
	[SerializeField]
	SpriteGroupTweenAlpha dirt = null;
	[SerializeField]
	SpriteColorLock toybox_lock = null;
	/// <summary>
	/// Two lid states that are kept opposite: ItemUpEvent resets to index 0, and OnToyBox flips
	/// both once the lock is solved.
	/// </summary>
	[SerializeField, Malee.Reorderable]
	UpObjEventList toybox_lids = null;
	/// <summary>
	/// Card faces: index 0 shown first, index 1 the flipped side.
	/// </summary>
	[SerializeField, Malee.Reorderable]
	UpObjEventList upcards = null;
	[SerializeField]
	SpriteGroupTweenAlpha mosquitocoil = null;
	[SerializeField]
	List<ParticleSystem> insects = null;

	/// <summary>
	/// Expected lock values, compared with the lock output in ToyBoxLockCheck.
	/// </summary>
	List<int> treasurebox_answer = new List<int>(){1,3,4};
	[System.Serializable]
	public class Item
	{
		[Malee.Reorderable]
		public BgObjEventList scoops;
		public BgObjEvent toybox;
		public BgObjEvent card;
	}

	StageBehavior stagebehavior;

	protected override IEnumerator IInit()
	{
		yield return base.IInit();
		BgMove("外_雑木林","雑木林");
		GetToolBar.SetLocation();

		stagebehavior = gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);

		if(fadetime > 0 && clearanima)GetClear.FadeInit(fadetime,GetClear.EventStart);
		GetClear.OnShow += IClean;

		OnBgShowEvent += (string bgtag) => {
			OnBgShow(bgtag);
		};
		OnBgCloseEvent += (string bgtag) => {
			OnBgClose(bgtag);
		};

		toybox_lock.OnCheck += ToyBoxLockCheck;
	}

	protected override IEnumerator IFadeEnd()
	{
		EventLock(ToolBarType.All,true);
		yield return base.IFadeEnd();
		yield return CoroutineCommon.Wait(2f);
		yield return TextWindowEventShow(st_leveltag,"冒頭");

		yield return null;
		EventLock(ToolBarType.All,false);
	}

	IEnumerator IClean(System.Action action)
	{
		yield return IDustClean();
		yield return null;
		if(action != null)action.Invoke();
	}

	//クリア後
	IEnumerator IClear()
	{
		yield return CoroutineCommon.Wait(0.5f);
		AllBgUpClose();
		GetUpScreen.AllClose(false);

		EventLock(ToolBarType.All,true);
		yield return TextWindowEventShow_Stage("末尾");
		
		GetUpScreen.AllClose(false);
		EventLock(ToolBarType.All,true);
		if(AdManager.Instance != null)AdManager.Instance.BannerHide();

		stagebehavior.BGMStop();
		yield return null;

		if(fadetime > 0 && clearanima)
			GetClear.FadeStart();	//クリア画像呼び出し
		else
			GetClear.EventStart();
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

	protected override void ItemUpEvent(string itemuptag)
	{
		base.ItemUpEvent(itemuptag);
		
		// Each time the card or box view opens, it is reset to state 0, so a view never opens on
		// the flipped side.
		if(itemuptag == "体操カード" && !upcards[0].IsActive)
		{
			upcards[0].IsActive = true;
			upcards[1].IsActive = false;
		}
		else if(itemuptag == "宝箱" && !toybox_lids[0].IsActive)//宝箱
		{
			toybox_lids[0].IsActive = true;
			toybox_lids[1].IsActive = false;
		}
	}

	public void OnGetScoop()
	{
		// Taking any one scoop hides every scoop object.
		for(int a = 0 ; a < item.scoops.Count ; a++)
			item.scoops[a].IsActive = false;
		GetItem.ItemGet("item_64(scoop)", "スコップ", true);	//スコップを入手
		GetUpScreen.Show("スコップ");

		TextWindowShow_Stage("スコップゲット");
	}

	public void OnUseScoop()
	{
		if(!Session.GetBool("スコップ"))return;

		GetItem.ItemUsed("スコップ");
		GetUpScreen.RemoveUpObj("スコップ");

		if(GetTextWindow.IsActive)GetTextWindow.OnClose_NoSound();
		EventLock(true, true);

		// The dirt tween interval is set to the dig sound's length so the fade tracks the sound;
		// DirtTweenFinish resumes from here.
		dirt.interval = AudioController.Play("dig").clipLength;
		dirt.Play();
	}
	public void DirtTweenFinish()
	{
		StartCoroutine(IDirtTweenFinish());
	}
	IEnumerator IDirtTweenFinish()
	{
		GetItem.ItemUsed("スコップ");
		GetUpScreen.RemoveUpObj("スコップ");

		yield return CoroutineCommon.Wait(0.5f);

		yield return TextWindowEventShow_Stage("スコップ使用");
		EventLock(true,true);
		yield return null;
		EventLock(false,true);
	}

	public void OnGetToyBox()
	{
		item.toybox.IsActive = false;
		GetItem.ItemGet("item_64(toybox)", "宝箱", true);	//箱を入手
		GetUpScreen.Show("宝箱");

		TextWindowShow_Stage("箱入手");
	}
	public void OnGetCard()
	{
		item.card.IsActive = false;
		GetItem.ItemGet("item_64(card)", "体操カード", true);		//体操カードを入手
		GetUpScreen.Show("体操カード");

		TextWindowShow_Stage("体操カード入手");
	}

	public void OnCard()
	{
		if(!upcards[0].IsActive)return;
		AudioController.Play("pera");
		upcards[0].IsActive = false;//カードを裏返しにする
		upcards[1].IsActive = true;
	}

	public void OnToyBox()
	{
		// Until the lock is answered, tapping the box opens the lock view; afterwards it flips the
		// lid states.
		if(!toybox_lock.IsAnswer)
		{
			stagebehavior.OnItemUpShow("宝箱のロック");	//ロックUP表示
		}
		else
		{
			toybox_lids[0].IsActive = !toybox_lids[0].IsActive;
			toybox_lids[1].IsActive = !toybox_lids[0].IsActive;
		}
	}

	void ToyBoxLockCheck(List<int> values)
	{
		// Only a match opens the box; a wrong entry does nothing here.
		if(MyExtention.ListEqual(values,treasurebox_answer))
		{
			toybox_lock.IsAnswer = true;
			EventLock(true, true);
			StartCoroutine(IToyBoxOpen());
		}
	}

	IEnumerator IToyBoxOpen()
	{
		AudioObject audio = AudioController.Play("lock_open");
		yield return CoroutineCommon.Wait(audio.clipLength + 0.5f);

		yield return TextWindowEventShow_Stage("箱開錠");
		GetUpScreen.Close();
		EventLock(true, true);
		
		yield return CoroutineCommon.Wait(0.5f);
		// IsAnswer is already set, so this call flips the lid; for example, lid 0, shown by
		// ItemUpEvent, becomes lid 1.
		OnToyBox();

		yield return null;
		EventLock(false, true);
	}
	public void OnGetRedBall()
	{
		GetItem.ItemUsed("宝箱");	//箱
		GetUpScreen.RemoveUpObj("宝箱");
		GetItem.ItemGet("item_64(glass_ball_red)", "ビー玉(赤)", true);	//赤ビー玉を入手
		GetUpScreen.Show("ビー玉(赤)");	//赤ビー玉を表示
		TextWindowShow_Stage("ビー玉赤入手");
	}

	public void OnGirl()
	{
		// After the marble is given, only the after-talk line is shown.
		if(Session.GetBool("st6_redball_use"))
		{
			TextWindowShow_Stage("女の子（会話後）");
			return;
		}

		if(!Session.GetBool("ビー玉(赤)"))//赤ビー玉を所持していない
		{
			TextWindowShow_Stage("女の子");
		}
		else
		{
			// The marble is consumed and flagged before the coroutine, so a second tap can't trade
			// again.
			if(GetTextWindow.IsActive)GetTextWindow.OnClose_NoSound();
			Session.SetBool("st6_redball_use", true);
			GetItem.ItemUsed("ビー玉(赤)");//赤ビー玉を消す
			GetUpScreen.RemoveUpObj("ビー玉(赤)");

			EventLock(true, true);
			StartCoroutine(IUseRedBall());
		}
	}

	IEnumerator IUseRedBall()
	{
		yield return TextWindowEventShow_Stage("ビー玉使用");
		GetItem.ItemGet("item_64(memo)", "メモ", true);	//メモを入手
		GetUpScreen.Show("メモ");

		EventLock(true, true);
		yield return TextWindowEventShow_Stage("買い物メモ入手");

		EventLock(true, true);
		yield return null;
		EventLock(false, true);
	}

	public void OnMama()
	{
		// The first tap always plays the intro, even if the memo is already held; the memo trade
		// needs a later tap.
		if(!Session.GetBool("st6_mama_first"))
		{
			Session.SetBool("st6_mama_first",true);
			EventLock(true,true);
			StartCoroutine(IMamaFirstEvent());
		}
		else if(!Session.GetBool("メモ"))
		{
			TextWindowShow_Stage("お母さん（会話後）");
		}
		else
		{
			if(GetTextWindow.IsActive)
				GetTextWindow.OnClose_NoSound();

			GetItem.ItemUsed("メモ");//メモ消す
			GetUpScreen.RemoveUpObj("メモ");

			EventLock(true, true);
			StartCoroutine(IUseMemo());
		}
	}
	IEnumerator IMamaFirstEvent()
	{
		yield return TextWindowEventShow_Stage("お母さん（初回）");
		EventLock(true, true);
		yield return null;

		EventLock(false, true);
	}

	IEnumerator IUseMemo()
	{
		yield return TextWindowEventShow_Stage("メモ使用");

		EventLock(true, true);
		GetItem.ItemGet("item_64(mosquitocoil)", "蚊取り線香", true);//蚊取り線香を入手
		GetUpScreen.Show("蚊取り線香");

		EventLock(true, true);
		yield return TextWindowEventShow_Stage("蚊取り線香");
		
		yield return null;
		EventLock(false, true);
	}

	public void OnPapa()
	{
		// After the coil is given, only the after-talk line is shown.
		if(Session.GetBool("st6_mosquitocoil_use"))
		{
			TextWindowShow_Stage("お父さん（会話後）");
			return;
		}

		if(!Session.GetBool("蚊取り線香"))
		{
			TextWindowShow_Stage("お父さん");
		}
		else
		{
			Session.SetBool("st6_mosquitocoil_use", true);
			GetItem.ItemUsed("蚊取り線香");//蚊取り線香を消す
			GetUpScreen.RemoveUpObj("蚊取り線香");

			EventLock(true, true);
			StartCoroutine(IUseMosquitocoil());
		}
	}

	IEnumerator IUseMosquitocoil()
	{
		yield return TextWindowEventShow_Stage("蚊取り器タップ");
		EventLock(true, true);
		stagebehavior.OnBgUpShow("豚さん蚊取り器");
		EventLock(true, true);
		
		// Input stays locked until the smoke tween ends and MosquitoTweenFinish runs.
		mosquitocoil.Play();
	}

	//蚊取り線香の煙のアニメが完全に終了したら呼び出す
	public void MosquitoTweenFinish()
	{
		StartCoroutine(IMosquitoTweenFinish());
	}

	IEnumerator IMosquitoTweenFinish()
	{
		yield return CoroutineCommon.Wait(1f);
		// The coil view closes 1 second after the smoke ends, before the spray is given.
		OnBgUpClose();
		EventLock(true, true);

		yield return TextWindowEventShow_Stage("蚊取り線香使用");
		EventLock(true, true);

		GetItem.ItemGet("item_64(spray)", "虫除けスプレー", true);	//虫除けスプレーを入手
		GetUpScreen.Show("虫除けスプレー");

		EventLock(true, true);
		yield return TextWindowEventShow_Stage("スプレーゲット");
		EventLock(true, true);

		yield return null;
		EventLock(false, true);
	}

	public void OnBush()
	{
		// Without the spray, the bush only shows its line.
		if(!Session.GetBool("虫除けスプレー"))
		{
			TextWindowShow_Stage("藪タップ");
			return;
		}
		else
		{
			GetItem.ItemUsed("虫除けスプレー");	//使用
			GetUpScreen.RemoveUpObj("虫除けスプレー");

			EventLock(true, true);
			StartCoroutine(IUseSpray());
		}
	}
	IEnumerator IUseSpray()
	{
		// Emission stops first; then the code waits for the spray sound plus 0.5 seconds and for
		// each particle system to finish its live particles before the closing text.
		foreach (var insect in insects)insect.Stop();

		var audio = AudioController.Play("spray");
		yield return CoroutineCommon.Wait(audio.clipLength + 0.5f);

		for(int a = 0 ; a < insects.Count ; a++)
		{
			yield return new WaitWhile(insects[a].IsAlive);
		}

		yield return TextWindowShow_Stage("スプレー使用");
		EventLock(true,true);

		// Input stays locked here, since IClear keeps all toolbars locked until the clear screen.
		StartCoroutine(IClear());
	}


}
