/*
 * Keeps the stage backgrounds and a stack of background close-ups, with only the frontmost one
 * active. now is the current background, ups holds the open close-ups with the last one in front,
 * and Top returns that last close-up, or now when none is open. Move swaps now but leaves it
 * inactive while a close-up is open. UpClose reactivates Top, which brings now back when the last
 * close-up closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 背景と背景のアップ（寄りの背景）の表示。表示中の背景だけをアクティブにする。
	/// </summary>
	public class BgObjManager : MonoBehaviour {
		[Serializable]
		public class BgData {
			public string leveltag;	// 背景の場所（"家_居間" など）。背景のアップは空
			public string bgtag;	// 背景のタグ（"居間"・"居間の箱" など）
			public GameObject body;
			public string left;	// 左矢印で行く背景のタグ。空なら矢印なし
			public string right;	// 右矢印で行く背景のタグ
			public string back;	// 戻るボタンで行く背景のタグ
		}

		[SerializeField] List<BgData> bgs = new List<BgData>();

		BaseGameManager manager;
		BgData now;
		List<BgData> ups = new List<BgData>();	// 開いている背景のアップ（後が手前）

		public string GetBgTag {
			get { return now != null ? now.bgtag : string.Empty; }
		}

		// アップ画面が背景の上にある間は背景をタップさせない
		public bool IsColl {
			get { return manager.GetCameraCon.GetUpCamera.IsActive; }
		}

		public bool IsUp {
			get { return ups.Count > 0; }
		}

		public void Init(BaseGameManager manager) {
			this.manager = manager;
			// Every background starts hidden until Move or Up activates one.
			for (int i = 0; i < bgs.Count; i++) bgs[i].body.SetActive(false);
		}

		public BgData Find(string bgtag) {
			// Matches bgtag only. When tags repeat, the first entry wins.
			return bgs.Find(bg => bg.bgtag == bgtag);
		}

		// 背景を切り替える。開いているアップは閉じずに隠す
		public void Move(string leveltag, string bgtag) {
			// Unlike Find, both tags must match.
			BgData next = bgs.Find(bg => bg.leveltag == leveltag && bg.bgtag == bgtag);
			if (next == null) {
				Debug.LogWarning("背景がありません: " + leveltag + "/" + bgtag);
				return;
			}
			if (now != null) now.body.SetActive(false);
			now = next;
			now.body.SetActive(!IsUp);
		}

		public bool Up(string bgtag) {
			BgData up = Find(bgtag);
			if (up == null) {
				Debug.LogWarning("背景のアップがありません: " + bgtag);
				return false;
			}
			Top.body.SetActive(false);
			ups.Add(up);
			up.body.SetActive(true);
			return true;
		}

		// 一番手前のアップを閉じ、そのタグを返す
		public string UpClose() {
			BgData up = Top;
			ups.Remove(up);
			up.body.SetActive(false);
			Top.body.SetActive(true);
			return up.bgtag;
		}

		BgData Top {
			get { return IsUp ? ups[ups.Count - 1] : now; }
		}
	}
}
