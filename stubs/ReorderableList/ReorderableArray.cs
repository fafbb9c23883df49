// Stand-in for Malee's ReorderableList: ReorderableArray<T> (a serialized list shown reorderable in the editor; here a plain list)
// and the [Reorderable] attribute that marks such a field.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Malee
{
	[Serializable]
	public abstract class ReorderableArray<T> : IEnumerable<T>
	{
		[SerializeField] protected List<T> array = new List<T>();

		public int Length => array.Count;
		public int Count => array.Count;

		public T this[int index] { get { return array[index]; } set { array[index] = value; } }

		public void Add(T item) { array.Add(item); }

		public IEnumerator<T> GetEnumerator() { return array.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return array.GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableAttribute : PropertyAttribute
	{
	}
}
