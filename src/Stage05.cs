/*
 * Runs one escape stage as a chain of item trades that ends in the stage-clear sequence. The coin
 * starts the chain: it is spent at the shop, which opens the ice box. The ice is unwrapped and
 * eaten into a winning stick, and the stick is traded for a bug cage. The cage opens once two lock
 * puzzles are solved, and one caught bug at a time can fight the child on the stairs. Winning
 * unlocks the weed event, which leads to IClear. Progress lives in Session flags, and EventLock
 * keeps input blocked while each coroutine or animation runs; the public ...Finish methods are
 * where that lock is lifted again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using StageExtension;
using UI;
public class Stage05 : BaseGameManager
{
	[SerializeField]
	Item item = null;
	[SerializeField]
	Animator child = null;
	[SerializeField]
	BgObjEvent stairschild = null;
	[SerializeField]
	Animator iccebox_anima = null;
	[SerializeField, Malee.Reorderable]
	UpObjEventList upices = null;
	[SerializeField, Malee.Reorderable]
	SpriteRenderList trees = null;
	[SerializeField]
	SpriteLock cage_spritelock = null;
	[SerializeField]
	SpriteColorLock cage_colorlock = null;
	[SerializeField, Malee.Reorderable]
	SpriteRenderList cagebugs = null;
	[SerializeField]
	Animator bugfaith_startanima = null;
	[SerializeField]
	SpriteRenderer bugfaith_endspell = null;
	[SerializeField]
	Animator bugfaith_anima = null;
	[SerializeField, Malee.Reorderable]
	SpriteRenderList upbugfaiths = null;
	[SerializeField]
	Animator weed_anima = null;

	/// <summary>
	/// Index of the bug now in the cage, set by GetBugs; the fight uses it to pick cagebugs,
	/// upbugfaiths and the "faith" + index animation.
	/// </summary>
	int bugindex;

	StageBehavior stagebehavior;

	[System.Serializable]
	public class Item
	{
		[Malee.Reorderable]
		public BgObjEventList bugs;
	}

	protected override IEnumerator IInit()
	{
		yield return base.IInit();
		BgMove("外_空き地","空き地");
		GetToolBar.SetLocation();

		stagebehavior = gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);

		// The fade-plus-clear-animation path is taken only when both are configured; IClear checks
		// the same condition, so the two stay in step.
		if(fadetime > 0 && clearanima)GetClear.FadeInit(fadetime,GetClear.EventStart);

		GetClear.OnShow += IClean;

		OnBgShowEvent += (string bgtag) => {
			OnBgShow(bgtag);
		};
		OnBgCloseEvent += (string bgtag) => {
			OnBgClose(bgtag);
		};
		cage_spritelock.OnCheck += CageSpriteLockCheck;
		cage_colorlock.OnCheck += CageColorLockCheck;

		// Starting item; OnShopAunt checks the "お小遣い" Session flag to spend it.
		GetItem.ItemGet("item_64(coin)", "お小遣い", false);

		// ChildEvent runs after every background move but acts only once.
		stagebehavior.OnBgMoveFinish += ChildEvent;
	}

	protected override IEnumerator IFadeEnd()
	{
		// Input stays locked across the fade, a 2 second pause and the opening text, then is
		// released one frame later.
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
		// Up-views are closed both before and after the closing text, with every toolbar locked,
		// before the clear screen starts.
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

	public override void BgMovedEvent(string bgtag)
	{
		base.BgMovedEvent(bgtag);

		// Checked on every move, so the beetle stays catchable while trees[1] shows and the beetle
		// flag is unset, even after other code deactivated it.
		if(!item.bugs[3].IsActive && trees[1].enabled && !Session.GetBool("st5_beetle_get"))
		{
			item.bugs[3].IsActive = true ;
		}
	}

	void ChildEvent(string bgtag)
	{
		if( GetBgObj.GetBgTag == "商店"
			&& !Session.GetBool("st5_child_event"))
		{
			// The flag is set before the coroutine starts, so later moves into the shop don't
			// restart the scene.
			Session.SetBool("st5_child_event", true);
			EventLock(true, true);
			StartCoroutine(IChildEvent());
		}
	}

	IEnumerator IChildEvent()
	{
		yield return CoroutineCommon.Wait(0.5f);
		yield return TextWindowEventShow_Stage("お店移動");
		EventLock(true, true);
		yield return CoroutineCommon.Wait(1f);

		yield return TextWindowEventShow_Stage("虫相撲の話");
		EventLock(true, true);

		// Input stays locked here; ChildAnimaFinish hides this child, activates the stairs child
		// and releases the lock.
		child.Play("1_0");
	}

	//アニメーション完全終了
	public void ChildAnimaFinish()
	{
		StartCoroutine(IChildAnimaFinish());
	}

	IEnumerator IChildAnimaFinish()
	{
		stairschild.IsActive = true;
		child.gameObject.SetActive(false);
		yield return null;

		EventLock(false, true);
	}


	public void OnShopAunt()
	{
		// Priority order: spend the coin first; otherwise trade the winning stick (state 2);
		// otherwise the default shop line.
		if(Session.GetBool("お小遣い"))//所持している（小銭）
		{
			Session.SetBool("st5_coin_use", true);

			GetItem.ItemUsed("お小遣い");
			GetUpScreen.RemoveUpObj("お小遣い");

			EventLock(true, true);
			StartCoroutine(IUseCoin());
		}
		else if( Session.GetBool("アイス棒") && upices[2].IsActive)
		{
			EventLock(true, true);
			StartCoroutine(IUseLuckIce());
		}
		else
			TextWindowShow_Common("商店のおばさん");
	}

	IEnumerator IUseCoin()
	{
		yield return TextWindowEventShow_Stage("５０円使用");
		EventLock(true, true);

		yield return null;
		EventLock(false, true);
	}


	public void OnIceBox()
	{
		// The ice box view opens only after the coin is spent and until the ice is taken.
		if(!Session.GetBool("st5_coin_use"))
			TextWindowShow_Common("アイスボックス");
		else if(!Session.GetBool("st5_ice_get"))
			stagebehavior.OnBgUpShow("商店のアイスボックス");
	}

	public void OnIceBoxDoor()
	{
		// Opens once; IceBoxDoorAnimaFinish lifts the lock set here.
		if(!Session.GetBool("st5_icebox_open"))
		{
			Session.SetBool("st5_icebox_open", true);
			EventLock(true,true);
			
			iccebox_anima.Play("open");
		}
	}

	//アニメーション終了
	public void IceBoxDoorAnimaFinish()
	{
		StartCoroutine(IIceBoxDoorAnimaFinish());
	}
	IEnumerator IIceBoxDoorAnimaFinish()
	{
		yield return null;
		EventLock(false,true);
	}


	public void OnGetIce()
	{
		Session.SetBool("st5_ice_get", true);
		AllBgUpClose();
		GetItem.ItemGet("item_64(ice)", "アイス棒", true);	//アイスを入手
		GetUpScreen.Show("アイス棒");
		TextWindowShow_Stage("アイスゲット");
	}

	public void OnIce()
	{
		if(GetTextWindow.IsActive)GetTextWindow.OnClose_NoSound();
		// First tap unwraps (state 0 to 1), second eats (1 to 2); taps in states 2 and 3 do
		// nothing here.
		if(upices[0].IsActive)
		{
			EventLock(true, true);
			StartCoroutine(IIceOpen());
		}
		else if(upices[1].IsActive)
		{
			EventLock(true, true);
			StartCoroutine(IIceEat());
		}
	}

	IEnumerator IIceOpen()
	{
		var audio = AudioController.Play("biri");
		// The state swap waits for the sound clip's full length so the sprite changes as the sound
		// ends.
		yield return CoroutineCommon.Wait(audio.clipLength);
		upices[0].IsActive = false;
		upices[1].IsActive = true;
		GetItem.ItemTexChange("item_64(ice_open)", "アイス棒");

		yield return null;
		EventLock(false, true);
	}
	IEnumerator IIceEat()
	{
		var audio = AudioController.Play("eat");
		yield return CoroutineCommon.Wait(audio.clipLength);
		upices[1].IsActive = false;
		upices[2].IsActive = true;	//アイス棒（当たり棒）
		GetItem.ItemTexChange("item_64(ice_stick)", "アイス棒");

		yield return TextWindowEventShow_Stage("当たり棒ゲット");
		yield return null;
		EventLock(false, true);
	}

	IEnumerator IUseLuckIce()
	{
		upices[2].IsActive = false;
		upices[3].IsActive = true;
		GetItem.ItemTexChange("item_64(ice_package)", "アイス棒");

		yield return TextWindowEventShow_Stage("当たり棒使用");
		EventLock(true, true);

		GetItem.ItemGet("item_64(cage)", "虫かご", true);//虫かご
		GetUpScreen.Show("虫かご");
		yield return TextWindowEventShow_Stage("虫かごゲット");
		EventLock(true, true);

		yield return null;
		EventLock(false, true);
	}

	public void OnCage()
	{
		if(!Session.GetBool("st5_cage_open"))
		{
			stagebehavior.OnItemUpShow("虫かごのロック");
			stagebehavior.OnceStageSerif("st5_cagelock_serif","虫かごタップ");
		}
	}

	void CageSpriteLockCheck(List<int> values)
	{
		// The two lock results are stored in separate flags, so either lock can be solved first;
		// CageLockCheck opens the cage only when both hold.
		Session.SetBool("st5_cagelock_sprite", values[0] == 6);

		CageLockCheck();
	}

	void CageColorLockCheck(List<int> values)
	{
		Session.SetBool("st5_cagelock_color", values[0] == 1 && values[1] == 3);

		CageLockCheck();
	}

	void CageLockCheck()
	{
		if(Session.GetBool("st5_cagelock_sprite") &&
			Session.GetBool("st5_cagelock_color"))
		{
			if(GetTextWindow.IsActive)GetTextWindow.OnClose_NoSound();
			// Marking both locks answered before the coroutine stops them from being checked
			// again.
			cage_spritelock.IsAnswer = true;
			cage_colorlock.IsAnswer = true;
			Session.SetBool("st5_cage_open", true);
			EventLock(true, true);
			StartCoroutine(ICageOpen());
		}
	}

	IEnumerator ICageOpen()
	{
		AudioObject audio = AudioController.Play("lock_open");
		yield return CoroutineCommon.Wait(audio.clipLength + 0.5f);
		GetUpScreen.Close();

		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);

		yield return TextWindowEventShow_Stage("虫かご開錠");
		EventLock(true, true);

		yield return null;
		EventLock(false, true);
	}


	public void OnChilds()
	{
		// Before the victory, holding the cage with a bug in it starts a fight; the caught flag is
		// cleared first, so the cage is empty after any outcome.
		if(!Session.GetBool("st5_game_victory"))
		{
			if(Session.GetBool("虫かご") && Session.GetBool("st5_bugs_get"))
			{
				Session.SetBool("st5_bugs_get", false);
				cagebugs[bugindex].enabled = false;

				EventLock(true, true);
				StartCoroutine(IBugsFaithStart());
			}
			else
				TextWindowShow_Stage("階段少年");
		}
		else
			TextWindowShow_Stage("階段少年（会話後）");
	}

	public void OnGetLadybug()
	{ GetBugs(0,"テントウムシ"); }

	public void OnGetMantis()
	{ GetBugs(1,"カマキリ"); }

	public void OnGetScarab()
	{ GetBugs(2,"コガネムシ"); }

	/// <summary>
	/// Three stages per tap: clear trees[0]; then, while holding the package (state 3), use it to
	/// show trees[1]; after that, catch the beetle if it is active.
	/// </summary>
	public void OnTree()
	{
		if(trees[0].enabled)
		{
			AudioController.Play("pa");
			trees[0].enabled = false;
		}
		else if(!trees[1].enabled)
		{
			if(Session.GetBool("アイス棒")&& upices[3].IsActive)
			{
				GetItem.ItemUsed("アイス棒");
				GetUpScreen.RemoveUpObj("アイス棒");
				trees[1].enabled = true;
			}
		}
		else if(item.bugs[3].IsActive)
		{
			OnGetBeetle();
		}
	}

	void OnGetBeetle()
	{
		// Clearing the caught flag lets the beetle replace whatever bug the cage held; for
		// example, with the ladybug caught (index 0), cagebugs[0] is hidden and GetBugs sets the
		// index to 3.
		Session.SetBool("st5_bugs_get", false);
		Session.SetBool("st5_beetle_get", true);
		for(int a = 0 ; a < cagebugs.Count ; a++)
			cagebugs[a].enabled = false;
		
		GetBugs(3,"カブトムシ");
	}

	void GetBugs(int index,string calltag)
	{
		// Without an opened cage, a bug can't be caught and only a line is shown.
		if(!Session.GetBool("st5_cage_open"))
		{
			TextWindowShow_Stage("虫かご無しでゲット");
			return;
		}

		// The cage holds one bug; a second catch only shows the "already caught" line.
		if(!Session.GetBool("st5_bugs_get"))
		{
			Session.SetBool("st5_bugs_get", true);
			bugindex = index;
			item.bugs[index].IsActive = false;
			cagebugs[index].enabled = true;
			GetUpScreen.Show("虫かご");
			TextWindowShow_Stage(calltag+"ゲット");
		}
		else
			TextWindowShow_Stage("虫ゲット後");
	}

	IEnumerator IBugsFaithStart()
	{
		yield return TextWindowEventShow_Stage("虫相撲開始");
		EventLock(ToolBarType.Bottom, true);
		bugfaith_anima.Play("wait");
		upbugfaiths[bugindex].enabled = true;
		stagebehavior.OnBgUpShow("虫相撲");
		EventLock(ToolBarType.Bottom, true);
		yield return CoroutineCommon.Wait(1f);

		AudioController.Play("don");
		bugfaith_startanima.gameObject.SetActive(true);
		bugfaith_startanima.Play("1_0_05");

		// For example, bugindex 2 plays "faith2"; the animation reports the outcome through
		// BugsFaithAnimaFinish.
		string animatag = "faith"+bugindex;
		bugfaith_anima.Play(animatag);
	}
	//アニメーション終了
	public void BugsFaithAnimaFinish(bool isvictory)
	{
		if(isvictory)StartCoroutine(IBugsFaithVictory());
		else StartCoroutine(IBugsFaithLose());
	}
	/// <summary>
	/// Shared ending for both outcomes: show the end sprite for 1 second, close the view and hide
	/// the fighting bug.
	/// </summary>
	IEnumerator IBugsFaithAnimaFinish()
	{
		AudioController.Play("dondon");
		bugfaith_endspell.enabled = true;
		yield return CoroutineCommon.Wait(1f);
		bugfaith_endspell.enabled = false;
		AllBgUpClose();
		upbugfaiths[bugindex].enabled = false;

		EventLock(true, true);
	}

	IEnumerator IBugsFaithVictory()
	{
		// Winning removes every field bug and the cage and sets the victory flag, which changes
		// OnChilds and unlocks OnWeed.
		for(int a = 0 ; a < item.bugs.Count ; a++)
			item.bugs[a].IsActive = false;
		
		GetItem.ItemUsed("虫かご");
		GetUpScreen.RemoveUpObj("虫かご");
		Session.SetBool("st5_game_victory", true);
		yield return IBugsFaithAnimaFinish();

		yield return TextWindowEventShow_Stage("虫相撲勝利");
		EventLock(true, true);
		yield return CoroutineCommon.Wait(1f);

		yield return TextWindowEventShow_Stage("勝利後");
		EventLock(true, true);

		yield return null;
		EventLock(ToolBarType.Bottom, false);
	}

	IEnumerator IBugsFaithLose()
	{
		yield return IBugsFaithAnimaFinish();
		yield return TextWindowEventShow_Stage("虫相撲敗北");
		EventLock(true, true);

		yield return null;
		EventLock(ToolBarType.Bottom, false);
	}

	public void OnWeed()
	{
		// The weed event is ignored until the bug fight is won.
		if(Session.GetBool("st5_game_victory"))
		{
			EventLock(true, true);
			AudioController.Play("weed");
			weed_anima.Play("event");
		}
	}
	public void WeedAnimaFinish()
	{
		// The weed sound is cut with a 0.1 second fade if it is still playing when the animation
		// ends.
		if(AudioController.IsPlaying("weed"))AudioController.Stop("weed",0.1f);
		StartCoroutine(IWeedAnimaFinish());
	}

	IEnumerator IWeedAnimaFinish()
	{
		yield return CoroutineCommon.Wait(0.5f);
		yield return TextWindowEventShow_Stage("抜け穴発見");
		EventLock(true, true);
		
		// Input stays locked here, since IClear keeps all toolbars locked until the clear screen.
		StartCoroutine(IClear());
	}

}
