/*
 * Serializable, reorderable array of strings for inspector fields.
 */
using System;
using Malee;

namespace StageExtension {
	[Serializable]
	public class StringList : ReorderableArray<string> {
	}
}
