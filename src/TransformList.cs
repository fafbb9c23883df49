/*
 * Serializable, reorderable array of Transforms for inspector fields.
 */
using System;
using Malee;
using UnityEngine;

namespace StageExtension {
	[Serializable]
	public class TransformList : ReorderableArray<Transform> {
	}
}
