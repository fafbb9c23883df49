// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it advances each frame by the frame time, applies the
// value, and at the end stops and fires onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays once, stepping by the frame time alone, with no delay, looping, ping-pong or easing curve,
/// unlike NGUI's UITweener, whose style and animationCurve allow these.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	static UITweener current;

	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	float amountPerDelta
	{
		get
		{
			if (duration == 0f) return 1000f;
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(1f / duration) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	protected void Update()
	{
		float delta = mStarted ? Time.deltaTime : 0f;
		mStarted = true;

		mFactor += (duration == 0f) ? 1f : amountPerDelta * delta;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				EventDelegate.Execute(onFinished);
				current = before;
			}
		}
		else OnUpdate(mFactor, false);
	}

	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
