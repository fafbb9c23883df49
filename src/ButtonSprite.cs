/*
 * Serializable wrapper that reads and swaps the sprite on one assigned SpriteRenderer.
 */
using System;
using UnityEngine;

namespace StageExtension {
	/// <summary>
	/// 絵柄を差し替えて値を見せるボタン。
	/// </summary>
	[Serializable]
	public class ButtonSprite {
		public SpriteRenderer render;

		public Sprite GetSprite {
			get { return render.sprite; }
			set { render.sprite = value; }
		}
	}
}
