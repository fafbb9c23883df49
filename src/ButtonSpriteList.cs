/*
 * Serializable Malee ReorderableArray of ButtonSprite entries, for inspector fields.
 */
using System;
using Malee;

namespace StageExtension {
	[Serializable]
	public class ButtonSpriteList : ReorderableArray<ButtonSprite> {
	}
}
