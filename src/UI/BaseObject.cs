/*
 * Keeps the GameObject and Transform of a MonoBehaviour after their first read, so later reads
 * return the stored reference, and shows or hides the object through IsActive.
 */
using UnityEngine;

namespace GameExtention
{
	/// <summary>
	/// MonoBehaviour with its GameObject and Transform cached on first use.
	/// </summary>
	public class BaseObject : MonoBehaviour
	{
		GameObject cachegameobject;
		Transform cachetransform;

		public GameObject CacheGameObject
		{
			get
			{
				if (cachegameobject == null) cachegameobject = gameObject;
				return cachegameobject;
			}
		}

		public Transform CacheTransform
		{
			get
			{
				if (cachetransform == null) cachetransform = transform;
				return cachetransform;
			}
		}

		public bool IsActive
		{
			// activeSelf is only this object's own flag, so it can be true while a hidden parent
			// still keeps the object inactive in the hierarchy.
			get => CacheGameObject.activeSelf;
			set => CacheGameObject.SetActive(value);
		}
	}
}
