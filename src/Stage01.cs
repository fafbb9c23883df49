/*
 * Stage manager for a table-setting puzzle followed by a meal. The player collects a barley tea
 * pot and four chopstick items, fills four cups while the pot's lid is open, and places chopsticks
 * on four stands. When all cups are filled and the names of the objects on the stands join to
 * chopstick_answer, ITableSettingFinish opens the meal close-up. Each of the three dishes must
 * then be taken twice; cuisine_counts tracks this, and when every count reaches 2, ICuisineFinish
 * leads into IClear. IInit sets the start background, StageBehavior and the clear callbacks, and
 * IFadeEnd shows the opening text with the tool bar locked.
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
public class Stage01 : BaseGameManager
{
	/// <summary>
	/// 各背景のオブジェクト情報
	/// </summary>
	[SerializeField]
	private Item item;
	/// <summary>
	/// Pickups on the background, hidden once they are collected.
	/// </summary>
	[System.Serializable]
	public class Item
	{
		public BgObjEvent pod;
		public BgObjEvent chopsticks;
	}

	/// <summary>
	/// アップの追加演出オブジェクト
	/// </summary>
	[SerializeField, Reorderable]
	private UpObjEventList podlids;

	/// <summary>
	/// テーブル
	/// </summary>
	[SerializeField]
	private Table table;
	/// <summary>
	/// Scene references for the table: cups, chopstick stands and the dishes shown during the meal.
	/// </summary>
	[System.Serializable]
	public class Table
	{
		/// <summary>本体のオブジェクト</summary>
		public GameObject body;
		/// <summary>コップの背景</summary>
		[Reorderable]
		public SpriteRenderList bgteacups;
		/// <summary>テーブルのコップの背景</summary>
		[Reorderable]
		public SpriteRenderList teacups;

		/// <summary>おはしの置き台の背景</summary>
		public SpriteRenderer bgchopstick;
		/// <summary>テーブルのおはし</summary>
		[Reorderable]
		public BgObjEventList chopsticks;
		/// <summary>テーブルのおはしの子オブジェクト</summary>
		[Reorderable]
		public TransformList chopstick_points;

		/// <summary>料理のオブジェクト</summary>
		public GameObject upcuisine;
		/// <summary>そうめんのにゅるにゅるのアニメーション</summary>
		public Animator upsomen;
		/// <summary>ソーメンのリミットラインのオブジェクト</summary>
		public BgObjEvent somen;
		/// <summary>テーブルのおにぎり</summary>
		[Reorderable]
		public SpriteRenderList riceballs;
		/// <summary>テーブルのお茶</summary>
		[Reorderable]
		public SpriteRenderList teas;
	}

	/// <summary>
	/// 各テーブルのおはし位置
	/// </summary>
	private List<ItemInfo> chopsticks = new List<ItemInfo>() {
		new ItemInfo("item_64(chopsticks)1", "箸1"),
		new ItemInfo("item_64(chopsticks)2", "箸2"),
		new ItemInfo("item_64(chopsticks)3", "箸3"),
		new ItemInfo("item_64(chopsticks)4", "箸4"),
	};
	/// <summary>
	/// おはし位置正解
	/// </summary>
	private string chopstick_answer = "2314";

	/// <summary>
	/// 料理を完食したカウント
	/// </summary>
	private List<int> cuisine_counts = new List<int>() { 0, 0, 0 };

	/// <summary>
	/// 背景ごとの演出
	/// </summary>
	private StageBehavior stagebehavior;

	/// <summary>
	/// ソーメンをタップしているかどうか
	/// </summary>
	private bool issoumen_tap = false;

	/// <summary>
	/// ステージ初期化
	/// </summary>
	protected override IEnumerator IInit()
	{
		// Base initialisation finishes before the stage sets its start background and hooks.
		yield return base.IInit();

		//開始背景
		BgMove("家_居間", "居間");
		//アイテムとか
		GetToolBar.SetLocation();

		// StageBehavior must be on the same GameObject; IClear uses it later to stop the music.
		stagebehavior = this.gameObject.GetComponent<StageBehavior>();
		stagebehavior.Init(this);

		//クリア時の演出表示あり
		if (fadetime > 0f && clearanima)
		{
			// With a fade configured, the clear screen starts its event after the fade; otherwise
			// IClear calls EventStart directly.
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
	}

	/// <summary>
	/// フェードイン演出終了後
	/// </summary>
	protected override IEnumerator IFadeEnd()
	{
		//トグルバーの表示をロック
		EventLock(ToolBarType.All, true);

		// The tool bar stays locked through the base fade end, the 2 second wait and the opening
		// text, and is unlocked only at the end.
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

		// The callback runs one frame after the dust effect finishes.
		yield return null;

		//閉じるアニメーション待ち
		if (action != null) { action(); }
	}

	/// <summary>
	/// クリア演出
	/// </summary>
	private IEnumerator IClear()
	{
		// Closes every background and close-up, shows the ending text, hides the banner if an ad
		// manager exists, stops the music, then either fades or starts the clear event.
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
	///  ボタンクリック「麦茶」
	/// </summary>
	public void OnGetPod()
	{
		// Hides the pot on the background so it can be picked up only once.
		item.pod.IsActive = false;

		//道具入手
		GetItem.ItemGet("item_64(pod)", "麦茶", true);
		//アップ画面
		GetUpScreen.Show("麦茶");

		//ステージ限定メッセージ
		TextWindowShow_Stage("麦茶ゲット");
	}

	/// <summary>
	/// ボタンクリック「麦茶フタ」
	/// </summary>
	public void OnPodLid()
	{
		//ポップ
		AudioController.Play("pa");

		//フタの状態を切り替える
		podlids[0].IsActive = !podlids[0].IsActive;
		// Lid 1 is set to the opposite of lid 0's new state, so exactly one of the two is active
		// after each click; UsePod pours only while lid 1 is active.
		podlids[1].IsActive = !podlids[0].IsActive;
	}

	/// <summary>
	///  ボタンクリック「箸」
	/// </summary>
	public void OnGetChopsticks()
	{
		// All four chopstick items are given at once; only the first call passes true.
		item.chopsticks.IsActive = false;

		//道具入手と位置補正
		for (int i = 0; i < chopsticks.Count; i++) GetItem.ItemGet(chopsticks[i], i == 0);
		//アップ画面
		GetUpScreen.Show("箸4膳");

		//ステージ限定メッセージ
		TextWindowShow_Stage("箸ゲット");
	}

	/// <summary>
	/// ボタンクリック「テーブルオブジェクト」
	/// </summary>
	/// <param name="index">コップ・箸のインデックス</param>
	public void OnTable(int index)
	{
		//麦茶を使う
		UsePod(index);
		//箸を使う
		UseChopstick(index);

		// Both uses are tried on every click, and the whole table is checked afterwards.
		if (TableSettingCheck())
		{
			StartCoroutine(ITableSettingFinish());
		}
	}

	/// <summary>
	/// 麦茶を使うとき
	/// </summary>
	private void UsePod(int index)
	{
		//麦茶所持かつフタのオブジェクトが非表示の時
		if (Session.GetBool("麦茶") &&
			podlids[1].IsActive &&
			!table.teacups[index].enabled)
		{
			// Pours only when the tea is held, lid 1 is active and this cup is still empty, so
			// each cup is filled once.
			if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();
			AudioController.Play("water");

			// The background cup and the table cup are enabled together; TableSettingCheck counts
			// the enabled table cups.
			table.bgteacups[index].enabled = true;
			table.teacups[index].enabled = true;
		}
	}

	/// <summary>
	/// 箸を使うとき
	/// </summary>
	private void UseChopstick(int index)
	{
		//麦茶を所持していない時
		if (!Session.GetBool("麦茶"))
		{
			// Chopsticks can be handled only while the tea is not held: either before the pot is
			// collected or after TableSettingCheck uses it up.
			if (GetTextWindow.IsActive) GetTextWindow.OnClose_NoSound();
			int selectindex = -1;

			// Finds the first held chopstick flag, 箸1 to 箸4. selectindex is reset to -1 after each
			// miss, so it stays -1 when none is held.
			for (int i = 0; i < chopsticks.Count; i++)
			{
				selectindex = i;
				if (Session.GetBool(PublicMethod.StringBuild("箸", selectindex + 1)))
				{
					break;
				}
				selectindex = -1;
			}

			if (selectindex > -1)
			{
				AudioController.Play("put");

				//置こうとしているテーブルの箸立てに何も置いてない
				if (table.chopstick_points[index].childCount == 0)
				{
					// On an occupied stand the new chopstick is attached first and becomes the
					// last child, so GetChild(0) in GetTableChopstick still finds the old one.
					SetTableChopstick(index, selectindex);
				}
				//置こうとしているテーブルの箸立てに箸を置いてある
				else
				{
					//箸設置
					SetTableChopstick(index, selectindex);

					//剥がして移動した箸は返す演出
					GetTableChopstick(index);
				}
			}
			else
			{
				//箸を持ってない時は、ここにある箸を返す演出
				if (table.chopstick_points[index].childCount > 0)
				{
					// With no chopstick held, clicking an occupied stand gives its chopstick back
					// to the inventory.
					GetTableChopstick(index);
				}
			}
		}
	}

	/// <summary>
	/// おはしを立てる
	/// </summary>
	/// <param name="index">おはし立てのインデックス</param>
	/// <param name="selectindex">おはしのインデックス</param>
	private void SetTableChopstick(int index, int selectindex)
	{
		//おはしの親オブジェクト(chopstick_pointを設定する)
		table.chopsticks[selectindex].Parent = table.chopstick_points[index];
		//位置を戻す
		table.chopsticks[selectindex].LocalPosition = Vector3.zero;
		//回転情報をorigianalに戻す
		table.chopsticks[selectindex].LocalRotation = Quaternion.identity;
		//配置
		table.chopsticks[selectindex].IsRender = true;

		//使用する
		GetItem.ItemTempUsed(chopsticks[selectindex].UpObjTag);
		// The placed chopstick's item is marked temporarily used and its close-up is removed;
		// GetTableChopstick reverses this with ItemTempGet.
		GetUpScreen.RemoveUpObj(chopsticks[selectindex].UpObjTag);
	}

	/// <summary>
	/// おはしを取り除く
	/// </summary>
	/// <param name="index">おはし立てのインデックス</param>
	private void GetTableChopstick(int index)
	{
		//この箸立てで箸を置いてあるオブジェクト
		Transform prevChopstick = table.chopstick_points[index].GetChild(0);
		// The child's name is read as a 1-based chopstick number; for example, "3" gives index 2.
		// A name that fails to parse leaves 0, and then nothing is returned.
		int chopstickIndex = -1;
		int.TryParse(prevChopstick.name, out chopstickIndex);

		//前の位置に配置していたおはしインデックス
		if (chopstickIndex > 0)
		{
			// The chopstick moves to the stand's parent, which leaves the stand empty again.
			chopstickIndex--;
			//テーブルのおはしを非表示
			table.chopsticks[chopstickIndex].IsRender = false;
			//元の親オブジェクトに戻す
			table.chopsticks[chopstickIndex].Parent = table.chopstick_points[index].parent;
			//ボタンを再び押せるようにする
			GetItem.ItemTempGet(chopsticks[chopstickIndex], true);
		}
	}

	/// <summary>
	/// テーブルの設置確認
	/// </summary>
	private bool TableSettingCheck()
	{
		bool isanswer = false;
		// Counts the filled cups, since a cup is enabled only once tea has been poured into it.
		int teacupCount = table.teacups.Count(teacup => teacup.enabled);

		//全部配置済みの時
		if (teacupCount == 4)
		{
			//麦茶の破棄
			GetItem.ItemUsed("麦茶");
			// Once all four cups are filled, the tea is used up; this is also what lets
			// UseChopstick act afterwards.
			GetUpScreen.RemoveUpObj("麦茶");
		}

		// Collects the names of the objects on the stands, in stand order, skipping empty stands.
		List<string> selectChopsticks = new List<string>();
		for (int i = 0; i < table.chopstick_points.Count; i++)
		{
			//もしおはしが設置されていたら
			if (table.chopstick_points[i].childCount > 0)
			{
				Transform chopstick = table.chopstick_points[i].GetChild(0);
				selectChopsticks.Add(chopstick.name);
			}
		}

		//おはし判定
		if (selectChopsticks.Count == 4)
		{
			// A match needs all four stands filled, their joined names equal to chopstick_answer,
			// and all four cups filled.
			isanswer = (selectChopsticks.Join() == chopstick_answer) && teacupCount == 4;
		}

		return isanswer;
	}

	/// <summary>
	/// テーブルの設置終了演出
	/// </summary>
	private IEnumerator ITableSettingFinish()
	{
		// Lock, show the stand background, close the close-up, show two lines of dialogue, then
		// open the meal and unlock.
		EventLock(true, true);

		//おはし置き台の背景表示
		table.bgchopstick.enabled = true;

		yield return CoroutineCommon.Wait(0.5f);
		OnBgUpClose();

		//演出中ロック
		EventLock(true, true);

		yield return CoroutineCommon.Wait(0.5f);

		//準備完了
		yield return TextWindowEventShow_Stage("ごはん準備完了");

		//演出中ロック
		EventLock(true, true);

		//料理を開始
		table.upcuisine.SetActive(true);
		// The close-up frame is shown together with the meal and hidden again in ICuisineFinish.
		upframe.IsActive = true;

		yield return CoroutineCommon.Wait(0.5f);

		//ごはん会話開始
		yield return TextWindowEventShow_Stage("ごはん開始");
		EventLock(true, true);

		yield return null;

		//トグルバー表示
		EventLock(false, true);
	}

	/// <summary>
	/// 料理のおにぎりチェック
	/// </summary>
	public void OnRiceBall()
	{
		// cuisine_counts[0] is also the index of the next rice ball to hide, so two taps hide
		// riceballs[0] and then riceballs[1].
		if (cuisine_counts[0] >= 2) return;
		AudioController.Play("eat");
		table.riceballs[cuisine_counts[0]].enabled = false;
		CuisineCheck(0);
	}

	/// <summary>
	/// 料理のそうめんチェック
	/// </summary>
	public void OnSomen()
	{
		// Blocks new taps until SomenAnimaFinish clears the flag after the animation.
		if (issoumen_tap) return;
		issoumen_tap = true;
		table.upsomen.Play("event");
	}

	/// <summary>
	/// そうめんのアニメーションが終わった処理
	/// </summary>
	public void SomenAnimaFinish()
	{
		CuisineCheck(1);

		// After the second serving the noodles are hidden and can no longer be clicked.
		if (cuisine_counts[1] == 2)
		{
			//もうそうめん食べれないよ
			table.somen.IsRender = false;
			table.somen.IsColl = false;
		}

		//そうめん触らせる
		if (cuisine_counts[1] <= 2) issoumen_tap = false;
	}

	/// <summary>
	/// 料理のお茶チェック
	/// </summary>
	public void OnTea()
	{
		if (cuisine_counts[2] >= 2) return;
		AudioController.Play("drink");
		table.teas[cuisine_counts[2]].enabled = false;
		// The tea cup's background is hidden on the first sip and stays hidden.
		table.bgteacups[2].enabled = false;
		CuisineCheck(2);
	}

	/// <summary>
	/// 料理の設置確認
	/// </summary>
	private void CuisineCheck(int index)
	{
		// Each dish counts at most twice; the meal ends only when all three counts are 2, so
		// counts of {2,2,1} wait for one more sip of tea.
		if (cuisine_counts[index] >= 2) return;

		cuisine_counts[index]++;

		bool isanswer = true;
		for (int i = 0; i < cuisine_counts.Count; i++)
		{
			isanswer &= cuisine_counts[i] == 2;
		}

		//全部食べたら終了
		if (isanswer)
		{
			StartCoroutine(ICuisineFinish());
		}
	}

	/// <summary>
	/// 料理終了演出
	/// </summary>
	private IEnumerator ICuisineFinish()
	{
		// Hides the table and the meal, shows the closing dialogue, then starts the clear
		// sequence.
		EventLock(true, true);
		yield return CoroutineCommon.Wait(0.5f);

		table.body.SetActive(false);

		yield return CoroutineCommon.Wait(0.5f);

		//料理終了
		table.upcuisine.SetActive(false);
		upframe.IsActive = false;

		//全部食べた終了セリフ
		yield return TextWindowEventShow_Stage("ご飯終了");
		EventLock(true, true);

		StartCoroutine(IClear());
	}

	/// <summary>
	/// ボタンクリック：リムサイド
	/// </summary>
	public void OnRimside()
	{
		// Only shows a stage message.
		TextWindowShow_Stage("外");
	}
}
