/*
 * Serializable reorderable array of stage buttons for inspector editing.
 */
using Malee;
using System;
using UnityEngine;

namespace UI.StageSelect
{
	[Serializable]
	public class UIStageLevelList : ReorderableArray<UIStageLevel>
	{
	}
}
