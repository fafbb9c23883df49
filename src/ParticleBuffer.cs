/*
 * Restarts the particle system each time the object is enabled, in the editor as well, and finds
 * the system on this object when none is assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleBuffer : MonoBehaviour
{
	[SerializeField] private ParticleSystem self;
	[SerializeField] private float time;

	void Awake(){
		if (self == null) {
			self = gameObject.GetComponent<ParticleSystem> ();
		}
	}

	void OnEnable(){
		if (self != null) {
			self.Play ();
		}
	}

	void OnDisable(){
		if (self != null) {
		}
	}
}
