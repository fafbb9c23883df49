using Malee;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[ExecuteInEditMode]
public class SpriteGroupTweenAlpha : MonoBehaviour {
	/// <summary>
	/// Alpha values are kept in 0..1 for the tween.
	/// </summary>
	[SerializeField, MyRange(0, 1)] float _from;
	[SerializeField, MyRange(0, 1)] float _to;
	public float delay;

	[SerializeField] Collider2D coll;
	[SerializeField] List<SpriteRenderer> tween_groups = new List<SpriteRenderer>();

	public UnityEvent OnFinish;

	float starttime;
	float delaytime;
	bool isdelay;
	bool isstarted;
	public bool IsActive {
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}
	public bool IsColl {
		get { return coll.enabled; }
		set { coll.enabled = value; }
	}
	public bool IsPlaying {
		get { return enabled; }
		private set { enabled = value; }
	}
	public bool IsFinished { get; private set; }
	public float interval = 1;

	void Update() {
		// With a delay, the first Update sets delaytime to now and then waits until now -
		// delaytime exceeds delay, so e.g. delay 1 gives about 1 s before the tween starts.
		if (delay > 0) {
			if (!isdelay) {
				isdelay = true;
				delaytime = Time.realtimeSinceStartup;
			}
			float elapsed = Time.realtimeSinceStartup - delaytime;
			if (elapsed <= delay) {
				return;
			}
		}
		StartTimeInit();
		float diff = Time.realtimeSinceStartup - starttime;

		// Alpha runs linearly over interval seconds; with interval 1 and diff 0.25 it sits a
		// quarter of the way from _from to _to.
		if (diff < interval) {
			SpriteColorTween(diff);
		} else {
			// The final alpha is set and OnFinish fires only once, then the component disables
			// itself.
			if (!IsFinished) {
				IsFinished = true;
				SetSpriteGroupColor(_to);
				OnFinish.Invoke();
			}
			IsPlaying = false;
		}
	}

	void StartTimeInit() {
		if (!isstarted) {
			IsFinished = false;
			isstarted = true;
			starttime = Time.realtimeSinceStartup;
		}
	}

	public void Play() {
		IsPlaying = true;
	}

	void SpriteColorTween(float diff) {
		float alpha = Mathf.Lerp(_from, _to, diff / interval);
		SetSpriteGroupColor(alpha);
	}

	void SetSpriteGroupColor(float alpha) {
		for (int i = 0; i < tween_groups.Count; i++) {
			tween_groups[i].SetColor(alpha);
		}
	}

	public void ResetParam() {
		isdelay = false;
		// The start time is taken again on the next Play.
		isstarted = false;
	}
}
