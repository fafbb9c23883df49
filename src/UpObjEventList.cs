/*
 * Serializable, reorderable array of UpObjEvent entries for inspector fields.
 */
using System;
using Malee;
using EscapeSystem;

namespace StageExtension {
	[Serializable]
	public class UpObjEventList : ReorderableArray<UpObjEvent> {
	}
}
