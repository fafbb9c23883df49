/*
 * Colour-cycling lock: each tap on a part advances that part's colour index modulo the colour
 * count, repaints the part and passes the values list to OnCheck. OnPush can refuse a tap, and
 * OnSound replaces the default click.
 */
using System;
using System.Collections.Generic;
using Malee;
using StageExtension;
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 色を塗り替える錠。タップ(OnButtonKey)で色を進め、毎回 OnCheck に各部分の色番号を渡す。
	/// </summary>
	public class SpriteColorLock : MonoBehaviour {
		public event PushedKeyCheck OnCheck;
		// false を返すとタップを受け付けない
		public event Func<bool> OnPush;
		// 無ければ "lock_btn"
		public event Action OnSound;

		public bool IsAnswer { get; set; }

		public List<Color> colors = new List<Color>();	// 値の順の色
		[Reorderable]
		public SpriteRenderList renders;	// 塗る部分

		List<int> values = new List<int>();

		void Awake() {
			for (int i = 0; i < renders.Count; i++) {
				values.Add(0);
				renders[i].color = colors[0];
			}
		}

		public void OnButtonKey(int index) {
			if (IsAnswer) return;
			if (OnPush != null && !OnPush()) return;
			if (OnSound != null) {
				OnSound();
			} else {
				AudioController.Play("lock_btn");
			}
			// With three colours, a part's index goes 0, 1, 2, 0; index must be within renders.
			values[index] = (values[index] + 1) % colors.Count;
			renders[index].color = colors[values[index]];
			if (OnCheck != null) OnCheck(values);
		}
	}
}
