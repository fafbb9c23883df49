/*
 * Lets the player swap cups by clicking them: the first click raises a cup, clicking it again
 * lowers it, and clicking a different cup swaps the two cups' positions and their entries in a
 * parallel order list. Init must run before any click, because it fills isselects and orders with
 * one entry per cup, orders starting as 0 to n-1. After each swap the current orders list goes to
 * OnCheck. OnPush can refuse a click, and the raise animation holds the manager's event lock until
 * the cup has finished moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EscapeSystem;
using Malee;
using StageExtension;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 炎のボトル
/// </summary>
public class St03_Bottle : MonoBehaviour, IStageObject
{
	/// <summary>
	/// 回答した時のイベント
	/// </summary>
	public event PushedKeyCheck OnCheck;
	/// <summary>
	/// 操作できるかどうかの確認イベント
	/// </summary>
	public event Func<bool> OnPush;
	/// <summary>
	/// 配置を入れ替えたときのイベント
	/// </summary>
	public event Action<int, int> OnChange;

	/// <summary>
	/// どこまで上がるか
	/// </summary>
	[SerializeField, MyRange(0f, 1f)]
	private float upvalue;

	/// <summary>
	/// 正解しているかどうか
	/// </summary>
	public bool IsAnswer { get; set; }

	/// <summary>
	/// カップのオブジェクトリスト
	/// </summary>
	[Reorderable]
	public BgObjEventList cups;

	/// <summary>
	/// 現在のBaseGameManager
	/// </summary>
	private BaseGameManager manager;

	/// <summary>
	/// カップの選択状態
	/// </summary>
	private List<bool> isselects = new List<bool>();

	/// <summary>
	/// カップ配列
	/// </summary>
	private List<int> orders = new List<int>();

	/// <summary>
	/// 初期設定
	/// </summary>
	public void Init(BaseGameManager instance)
	{
		manager = instance;

		// Both lists get one entry per cup, so their indices line up with cups.
		for (int i = 0; i < cups.Count; i++)
		{
			isselects.Add(false);
			orders.Add(i);
		}
	}

	/// <summary>
	/// カップがクリックされたら
	/// </summary>
	/// <param name="index">カップのインデックス値</param>
	public void OnCups(int index)
	{
		//正解したらクリックできない
		if (IsAnswer) return;

		//チェックを入れていてテキストが表示中は入力禁止
		if (OnPush != null && !OnPush()) return;

		//選んでるカップ配列を検索
		int select = -1;
		// At most one cup is raised at a time, so the first true entry is the raised cup, or -1 if
		// none is.
		for (int i = 0; i < isselects.Count; i++)
		{
			if (isselects[i])
			{
				select = i;
				break;
			}
		}

		//押したカップが参照にヒットしなかったらそのボタンを上にあげる
		if (select == -1)
		{
			// Input stays locked while the cup rises, and IPiecePopup releases it at the end.
			manager.EventLock(true, true);
			isselects[index] = true;
			CoroutineCommon.Start(IPiecePopup(index));
		}
		else
		{
			//参照していたらそのボタンを下げる
			if (isselects[index])
			{
				isselects[index] = false;
				Vector3 pos = cups[index].Position;
				// Lowers the cup by the same upvalue it was raised by.
				pos += Vector3.down * upvalue;
				cups[index].Position = pos;
			}
			else
			{
				//全てfalseに
				for (int i = 0; i < isselects.Count; i++)
				{
					isselects[i] = false;
				}

				//カップとカップを入れ替え
				Vector3 selPos = cups[select].Position;
				// The selected cup is still raised, so its position drops by upvalue before the
				// other cup takes it, and both cups end up at rest height.
				selPos += Vector3.down * upvalue;

				Vector3 othPos = cups[index].Position;
				cups[index].Position = selPos;
				cups[select].Position = othPos;

				if (OnChange != null)
				{
					OnChange(index, select);
				}

				//カップ配列入れ替え
				int temp = orders[index];
				orders[index] = orders[select];
				orders[select] = temp;

				//回答チェック
				if (OnCheck != null)
					OnCheck(orders);
			}
		}
	}

	/// <summary>
	/// カップを上げる演出
	/// </summary>
	/// <param name="index">カップのインデックス</param>
	private IEnumerator IPiecePopup(int index)
	{
		//カップ位置
		Vector3 target = cups[index].Position + Vector3.up * upvalue;
		//演出開始時間
		float starttime = Time.timeSinceLevelLoad;
		//差分定義
		float diff = Time.timeSinceLevelLoad - starttime;
		//演出時間間隔
		float interval = 0.05f;

		//カップ位置を移動
		while (diff <= interval)
		{
			Vector3 temppos = cups[index].Position;
			// The factor diff/interval grows from 0 toward 1 over 0.05 seconds, so the motion
			// lasts only a few frames.
			temppos = Vector3.Lerp(temppos, target, diff / interval);
			cups[index].Position = temppos;
			yield return null;
			//差分を定義
			diff = Time.timeSinceLevelLoad - starttime;
		}

		// Snaps to the target because the loop can end before the factor reaches 1.
		cups[index].Position = target;

		yield return null;
		// The lock is released one frame after the cup reaches its final position.
		manager.EventLock(false, true);
	}
}
