using System.Collections.Generic;
using EscapeSystem;
using Malee;
using StageExtension;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子供部屋の絵日記
/// </summary>
public class St02_DiaryDayLock : MonoBehaviour
{
	/// <summary>
	/// 回答した時のイベント
	/// </summary>
	public event PushedKeyCheck OnCheck;
	/// <summary>
	/// ダイアルを回した時のイベント
	/// </summary>
	public event System.Func<bool> OnPush;
	/// <summary>
	/// ダイアルを回した時のSE
	/// </summary>
	public event System.Action OnSound;

	/// <summary>
	/// 正解しているかどうか
	/// </summary>
	public bool IsAnswer { get; set; }

	/// <summary>
	/// スプライルのリスト
	/// </summary>
	[Reorderable]
	public SpriteList sprites;

	/// <summary>
	/// 選んでる値
	/// </summary>
	[SerializeField, Reorderable]
	private ButtonSpriteList buttons;

	/// <summary>
	/// 押したボタン配列
	/// </summary>
	private List<int> pushkeys = new List<int>();

	/// <summary>
	/// One entry per button, all starting at sprite 0; the list must be full before any OnButtonKey
	/// call.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			pushkeys.Add(0);
		}
    }

	/// <summary>
	/// ボタンがクリックされたら
	/// </summary>
	/// <param name="index">対象行</param>
	public void OnButtonKey(int index)
	{
		//正解の時はボタン操作できない
		if (IsAnswer) return;

		// When the check handler returns false the press does nothing, not even a sound.
		if (OnPush != null && !OnPush()) return;

		SpriteChange(index);
	}


	/// <summary>
	/// スプライトを変更する
	/// </summary>
	/// <param name="index">変えるボタン</param>
	private void SpriteChange(int index)
	{
		if (OnSound == null)
		{
			AudioController.Play("lock_btn");
		}
		else
		{
			OnSound();
		}

		// Button 1 runs through the whole sprite list; other buttons go 0 to 3 and wrap, e.g. 3
		// becomes 0.
		if (index == 1)
		{
			//日が0~まで来たら、左参照に戻す
			pushkeys[index] = pushkeys[index] >= sprites.Count - 1 ? 0 : pushkeys[index] + 1;
		}
		else
		{
			//日が0~3まで来たら、左参照に戻す
			pushkeys[index] = pushkeys[index] >= 3 ? 0 : pushkeys[index] + 1;
		}

		//行のスプライト変更
		buttons[index].GetSprite = sprites[pushkeys[index]];

		// Sends the shared list itself, not a copy, so handlers see later changes.
		if (OnCheck != null)
			OnCheck(pushkeys);
	}
}
