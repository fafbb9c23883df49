/*
 * Dial lock that shows one sprite per dial. Every dial starts at value 0, and each button press
 * advances that dial's value modulo the sprite count, shows the matching sprite and passes the
 * whole values list to OnCheck.
 */
using System.Collections.Generic;
using Malee;
using StageExtension;
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 絵柄を回すダイヤル錠。ダイヤルのボタン(OnButtonKey)で値を進め、毎回 OnCheck に今の値を渡す。
	/// </summary>
	public class SpriteLock : MonoBehaviour {
		public event PushedKeyCheck OnCheck;

		// 正解後は回せない
		public bool IsAnswer { get; set; }

		[Reorderable]
		public SpriteList sprites;	// ダイヤルの絵柄（値の順）
		[Reorderable]
		public SpriteRenderList dials;	// ダイヤルごとの表示

		List<int> values = new List<int>();

		void Awake() {
			for (int i = 0; i < dials.Count; i++) {
				values.Add(0);
				dials[i].sprite = sprites[0];
			}
		}

		public void OnButtonKey(int index) {
			if (IsAnswer) return;
			AudioController.Play("lock_btn");
			// After the last sprite the value wraps back to 0.
			values[index] = (values[index] + 1) % sprites.Count;
			dials[index].sprite = sprites[values[index]];
			if (OnCheck != null) OnCheck(values);
		}
	}
}
