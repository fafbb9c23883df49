/*
 * Field attribute that only stores a minimum and a maximum float for the inspector to read.
 */
using UnityEngine;

/// <summary>
/// インスペクタでの値の範囲。
/// </summary>
[System.AttributeUsage (System.AttributeTargets.Field)]
public class MyRangeAttribute : PropertyAttribute
{
	public readonly float min;
	public readonly float max;

	public MyRangeAttribute(float min, float max){
		this.min = min;
		this.max = max;
	}
}
