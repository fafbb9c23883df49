/*
 * Sets the color of every non-null SpriteRenderer in the serialized list to one shared value.
 */
using Malee;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteGroup : MonoBehaviour {
	[SerializeField] Color color = Color.white;
	[SerializeField] List<SpriteRenderer> groups = new List<SpriteRenderer>();

	void SetSpriteGroupColor(Color value) {
		for (int i = 0; i < groups.Count; i++) {
			if (groups[i] != null) {
				groups[i].color = value;
			}
		}
	}
}
