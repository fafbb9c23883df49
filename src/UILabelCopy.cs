/*
 * Each frame, copies the source label's text when it differs; with runonce set, it disables itself
 * after the first copy.
 */
using UnityEngine;

public class UILabelCopy : MonoBehaviour
{
	[SerializeField] private UILabel label;
	[SerializeField] private UILabel copybase;
	[SerializeField] private bool runonce = true;

	private void Update ()
	{
		if (label != null && copybase != null) {
			if (label.text != copybase.text) {
				label.text = copybase.text;
				if (runonce) {
					this.enabled = false;
				}
			}
		}
	}
}
