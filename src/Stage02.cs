/*
 * Stage manager for a diary puzzle. Talking to the mother the first time gives the diary, a key
 * opens a box, and the colored pencil can be picked up. When the pencil touches a collider, the
 * collider is disabled and the diary animation plays. Two lock components, one for the picture
 * colors and one for the day, accept input only while 色鉛筆 is held. Each lock reports its values;
 * the handlers repaint the diary, store in Session whether the values match the answer lists, and
 * when both flags are true, they use up the diary and pencil, freeze both locks and run the clear
 * sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;
using Malee;
using StageExtension;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームステージマネージャー
/// </summary>
public class Stage02 : BaseGameManager
{
	/// <summary>
	/// 各背景のオブジェクト情報
	/// </summary>
	[SerializeField]
	private Item item;
	[System.Serializable]
	public class Item
	{
		[Reorderable]
		public BgObjEventList keys;
		public BgObjEvent coloredpencil;
	}

	/// <summary>
	/// 絵日記のアニメーション
	/// </summary>
	[SerializeField]
	private Animator diaryanima;

	/// <summary>
	/// 箱のふた
	/// </summary>
	[SerializeField]
	private BgObjEvent boxlid;

	/// <summary>
	/// アップの絵日記とページ数
	/// </summary>
	[SerializeField, Reorderable]
	private UpObjEventList diarys;
	/// <summary>
	/// Index of the visible diary page, starting at 0; it only increases.
	/// </summary>
	private int diarypage_count;

	/// <summary>
	/// 色鉛筆での見えるオブジェクト
	/// </summary>
	[SerializeField]
	private SpriteColorLock diary_pisctlock;

	/// <summary>
	///色鉛筆での日付ロックオブジェクト
	/// </summary>
	[SerializeField]
	private St02_DiaryDayLock diary_daylock;

	/// <summary>
	/// 絵日記の回答
	/// </summary>
	[SerializeField, Reorderable]
	private IntList diarypict_answer;

	/// <summary>
	/// 絵日記の日付の回答
	/// </summary>
	[SerializeField, Reorderable]
	private IntList diaryday_answer;

	/// <summary>
	///絵日記のオブジェクト(花)
	/// </summary>
	[SerializeField, Reorderable]
	private SpriteRenderList diaryflowers;

	/// <summary>
	///絵日記のオブジェクト(日付)
	/// </summary>
	[SerializeField, Reorderable]
	private SpriteRenderList diarydays;

	/// <summary>
	/// 背景ごとの演出
	/// </summary>
	private StageBehavior stagebehavior;

	/// <summary>
	/// ステージ初期化
	/// </summary>
	protected override IEnumerator IInit()
	{
		yield return base.IInit();

		//開始背景
		BgMove("家_庭", "庭");
		//アイテムとか
		GetToolBar.SetLocation();

		stagebehavior = this.gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);

		//クリア時の演出表示あり
		if (fadetime > 0f && clearanima)
		{
			GetClear.FadeInit(fadetime, () => {
				//背景暗転出現演出開始
				GetClear.EventStart();
			});
		}
		//クリア時の背景演出表示前
		GetClear.OnShow += this.IClean;

		//背景:表示イベント受取
		OnBgShowEvent += (string bgtag) => this.OnBgShow(bgtag);
		//背景:非表示イベント受取
		OnBgCloseEvent += (string bgtag) => this.OnBgClose(bgtag);


		//絵日記のカラーロック
		diary_pisctlock.OnCheck += DiaryPictLockChekc;
		// Both locks refuse input unless the pencil is held, and their click sound becomes write2
		// in place of the default.
		diary_pisctlock.OnPush += () => Session.GetBool("色鉛筆");
		diary_pisctlock.OnSound += () => AudioController.Play("write2");
		//絵日記の日付カラーロック
		diary_daylock.OnCheck += DiaryDayLockChekc;
		diary_daylock.OnPush += () => Session.GetBool("色鉛筆");
		diary_daylock.OnSound += () => AudioController.Play("write2");
	}

	/// <summary>
	/// フェードイン演出終了後
	/// </summary>
	protected override IEnumerator IFadeEnd()
	{
		//トグルバーの表示をロック
		EventLock(ToolBarType.All, true);

		yield return base.IFadeEnd();

		//開始演出
		yield return CoroutineCommon.Wait(2f);

		//フェードイン終了後に演出するものがあればここから
		yield return TextWindowEventShow(st_leveltag, "冒頭");

		yield return null;

		//トグルバー有効化
		EventLock(ToolBarType.All, false);
	}

	/// <summary>
	/// クリア演出開始前
	/// </summary>
	private IEnumerator IClean(System.Action action)
	{
		//クリア時のほこり演出
		yield return IDustClean();

		yield return null;

		//閉じるアニメーション待ち
		if (action != null) { action(); }
	}

	/// <summary>
	/// クリア演出
	/// </summary>
	private IEnumerator IClear()
	{
		yield return CoroutineCommon.Wait(0.5f);

		//全ての背景を閉じる
		AllBgUpClose();
		//アップ画面を全て閉じる
		GetUpScreen.AllClose(false);

		//トグルバーの演出中表示演出
		EventLock(ToolBarType.All, true);

		//クリア演出
		yield return TextWindowEventShow_Stage("末尾");

		//トグルバーの演出中表示演出
		EventLock(ToolBarType.All, true);

		//クリア時の広告を非表示
		if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.BannerHide(string.Empty);

		//音楽停止
		stagebehavior.BGMStop();

		yield return null;

		//クリア時の演出表示あり
		if (fadetime > 0f && clearanima)
		{
			GetClear.FadeStart();
		}
		else
		{
			//FadeOut演出なし
			GetClear.EventStart();
		}
	}

	/// <summary>
	/// 背景:表示イベント受取
	/// <param name="bgtag">背景タグ</param>
	/// </summary>
	private void OnBgShow(string bgtag)
	{
	}

	/// <summary>
	/// 背景:非表示イベント受取
	/// <param name="bgtag">背景タグ</param>
	/// </summary>
	private void OnBgClose(string bgtag)
	{
	}

	/// <summary>
	/// アップ画面のサブ説明文設定
	/// </summary>
	private void SetItemUpSerif()
	{
	}

	/// <summary>
	///  ボタンクリック「お母さん」
	/// </summary>
	public void OnMama()
	{
		// The flag is set before the event starts, so any later click shows the plain message.
		if (!Session.GetBool("bg02_diary_get"))
		{
			//トグルバー表示ロック
			if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();
			EventLock(true, true);

			Session.SetBool("bg02_diary_get", true);
			StartCoroutine(IMamaEvent());
		}
		else
		{
			//ステージ限定メッセージ
			TextWindowShow_Stage("お母さん");
		}
	}

	/// <summary>
	/// お母さん初回演出
	/// </summary>
	private IEnumerator IMamaEvent()
	{
		yield return TextWindowEventShow_Stage("お母さん初回");
		// The lock is set again after the dialogue so it stays on while the diary is handed over.
		EventLock(true, true);

		//アイテムを入手
		GetItem.ItemGet("item_64(diary)", "絵日記", true);
		GetUpScreen.Show("絵日記");

		//ステージ限定メッセージ
		TextWindowShow_Stage("絵日記ゲット");

		yield return null;

		//トグルバー表示解除
		EventLock(false, true);
	}

	/// <summary>
	///  ボタンクリック「鍵」
	/// </summary>
	public void OnGetKey()
	{
		// Picking up any key object hides every one in the list.
		for (int i = 0; i < item.keys.Count; i++)
		{
			item.keys[i].IsActive = false;
		}

		//道具入手
		GetItem.ItemGet("item_64(key)", "鍵", true);
		//アップ画面
		GetUpScreen.Show("鍵");

		//ステージ限定メッセージ
		TextWindowShow_Stage("鍵ゲット");
	}

	/// <summary>
	///  ボタンクリック「鍵を使う」
	/// </summary>
	public void OnUseKey()
	{
		// Does nothing unless the key is held.
		if (!Session.GetBool("鍵")) return;

		if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();

		GetItem.ItemUsed("鍵");
		GetUpScreen.RemoveUpObj("鍵");

		//トグルバー表示ロック
		EventLock(true, true);
		StartCoroutine(IBoxOpen());
	}

	/// <summary>
	/// 箱開ける演出
	/// </summary>
	private IEnumerator IBoxOpen()
	{
		//開錠音
		var audio = AudioController.Play("lock_open");
		// Waits for the unlock sound to finish plus 0.5 seconds before the dialogue.
		yield return CoroutineCommon.Wait(audio.clipLength + 0.5f);
		yield return TextWindowEventShow_Stage("箱開錠");

		//箱を開けたら
		EventLock(true, true);
		//ふたを非表示
		boxlid.IsActive = false;

		yield return null;

		//トグルバー表示解除
		EventLock(false, true);
	}

	/// <summary>
	///  ボタンクリック「色鉛筆」
	/// </summary>
	public void OnGetColoredPencil()
	{
		item.coloredpencil.IsActive = false;

		//道具入手
		GetItem.ItemGet("item_64(pencil)", "色鉛筆", true);
		//アップ画面
		GetUpScreen.Show("色鉛筆");

		//ステージ限定メッセージ
		TextWindowShow_Stage("色鉛筆ゲット");
	}

	/// <summary>
	/// ボタンクリック「絵日記」
	/// </summary>
	public void OnDiary()
	{
		// Pages only move forward and stop at the last one; with 3 pages the count goes 0, 1, 2,
		// and further clicks do nothing.
		if (diarypage_count >= diarys.Count - 1)
		{
			return;
		}

		AudioController.Play("pera");

		//アップ画面
		diarypage_count++;
		for (int i = 0; i < diarys.Count; i++)
		{
			// Exactly one page is active, the one matching the new count.
			diarys[i].IsActive = (i == diarypage_count);
		}
	}

	/// <summary>
	/// 色鉛筆が重なってる時
	/// </summary>
	/// <param name="coll">重なったコライダー</param>
	public void OnUseColoredPencil(Collider2D coll)
	{
		//色鉛筆持ってないと反応なし
		if (!Session.GetBool("色鉛筆")) return;

		// The collider is disabled below, so the pencil animation can be started only once from
		// it.
		AudioController.Play("write1");
		if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();

		//色鉛筆のフィールド
		coll.enabled = false;

		//アニメーションが再生される
		EventLock(true, true);
		// Input stays locked until ColoredPencilAnimaFinish runs the follow-up dialogue and
		// unlocks.
		diaryanima.Play("event");
	}

	/// <summary>
	/// 色鉛筆のアニメーションが終わった処理
	/// </summary>
	public void ColoredPencilAnimaFinish()
	{
		StartCoroutine(IColoredPencilAnimaFinish());
	}

	/// <summary>
	/// 色鉛筆終了演出
	/// </summary>
	private IEnumerator IColoredPencilAnimaFinish()
	{
		yield return CoroutineCommon.Wait(0.5f);

		//日付設定のセリフ表示
		yield return TextWindowEventShow_Stage("絵日記日付前");
		EventLock(true, true);

		yield return null;

		//トグルバー表示解除
		EventLock(false, true);
	}

	/// <summary>
	/// 絵日記の図絵の回答チェック
	/// </summary>
	/// <param name="values"></param>
	private void DiaryPictLockChekc(List<int> values)
	{
		// Each value indexes the lock's colors; the loop stops at the shorter of the two lists, so
		// extra values are ignored.
		for (int i = 0; i < values.Count && i < diaryflowers.Count; i++)
		{
			diaryflowers[i].color = diary_pisctlock.colors[values[i]];
		}

		//回答セット
		Session.SetBool("st02_diarypict", values.ListEqual(diarypict_answer.ToList()));
		DiaryCheck();
	}


	/// <summary>
	/// 絵日記の日付の回答チェック
	/// </summary>
	private void DiaryDayLockChekc(List<int> values)
	{
		for (int i = 0; i < values.Count && i < diarydays.Count; i++)
		{
			// Each value picks a sprite from the day lock's sprite list; the lock's second slot
			// cycles through all sprites, the others through 0 to 3.
			diarydays[i].sprite = diary_daylock.sprites[values[i]];
		}

		//回答セット
		Session.SetBool("st02_diaryday", values.ListEqual(diaryday_answer.ToList()));
		DiaryCheck();
	}

	/// <summary>
	/// 日記が完成するかチェック
	/// </summary>
	private void DiaryCheck()
	{
		//絵日記完成
		if (Session.GetBool("st02_diarypict") && Session.GetBool("st02_diaryday"))
		{
			// Setting IsAnswer on both locks makes them ignore further clicks.
			GetItem.ItemUsed("絵日記", "色鉛筆");
			GetUpScreen.RemoveUpObj("絵日記", "色鉛筆");
			diary_pisctlock.IsAnswer = true;
			diary_daylock.IsAnswer = true;
			EventLock(true, true);
			StartCoroutine(IDiaryCompleate());
		}
	}

	/// <summary>
	/// 日記完成時
	/// </summary>
	private IEnumerator IDiaryCompleate()
	{
		yield return CoroutineCommon.Wait(0.5f);
		// Shows the finished diary close-up before the completion dialogue and the clear sequence.
		GetUpScreen.SelectShow("絵日記");

		//演出中ロック
		EventLock(true, true);
		yield return TextWindowEventShow_Stage("絵日記完成");
		EventLock(true, true);

		StartCoroutine(IClear());
	}
}
