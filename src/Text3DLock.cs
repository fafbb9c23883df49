/*
 * Word lock on 3D text: frame i cycles through the characters of letters[i], starting at its
 * first. After each press, OnCheck gets the word formed by joining every frame's shown character.
 */
using System;
using System.Collections.Generic;
using Malee;
using StageExtension;
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 文字を回す言葉の錠（3D Text）。枠ごとに letters の文字を順に回し、毎回 OnCheck に今の言葉を渡す。
	/// </summary>
	public class Text3DLock : MonoBehaviour {
		public event Action<string> OnCheck;

		public bool IsAnswer { get; set; }

		[Reorderable]
		public StringList letters;	// 枠ごとに回す文字の並び
		public List<TextMesh> texts = new List<TextMesh>();	// 枠ごとの表示

		List<int> values = new List<int>();

		void Awake() {
			for (int i = 0; i < texts.Count; i++) {
				values.Add(0);
				// Each text needs a letters entry with at least one character.
				texts[i].text = letters[i].Substring(0, 1);
			}
		}

		public void OnButtonKey(int index) {
			if (IsAnswer) return;
			AudioController.Play("lock_btn");
			// If letters[index] is "ABC", presses show B, C, then A again.
			values[index] = (values[index] + 1) % letters[index].Length;
			texts[index].text = letters[index].Substring(values[index], 1);
			if (OnCheck != null) {
				string word = string.Empty;
				for (int i = 0; i < texts.Count; i++) word += texts[i].text;
				OnCheck(word);
			}
		}
	}
}
