/*
 * Serializable Malee ReorderableArray of integers, for inspector fields.
 */
using System;
using Malee;

namespace StageExtension {
	[Serializable]
	public class IntList : ReorderableArray<int> {
	}
}
