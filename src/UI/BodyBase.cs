using UnityEngine;

namespace UI
{
	/// <summary>
	/// A component whose visible part is the body object; IsActive shows or hides it.
	/// </summary>
	public class BodyBase : MonoBehaviour
	{
		[SerializeField]
		protected GameObject body;

		public bool IsActive
		{
			get => body.activeSelf;
			set => body.SetActive(value);
		}
	}
}
