// Stand-in for NGUI's tweens: TweenAlpha (a UIRect's or SpriteRenderer's alpha), TweenPosition (local position), each lerping from -> to as its UITweener runs.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	bool mCached;
	UIRect mRect;
	SpriteRenderer mSr;

	void Cache()
	{
		mCached = true;
		mRect = GetComponent<UIRect>();
		if (mRect == null) mSr = GetComponent<SpriteRenderer>();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (!mCached) Cache();
		float value = Mathf.Lerp(from, to, factor);
		if (mRect != null) mRect.alpha = value;
		else if (mSr != null) { Color c = mSr.color; c.a = value; mSr.color = c; }
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	protected override void OnUpdate(float factor, bool isFinished) { cachedTransform.localPosition = from * (1f - factor) + to * factor; }
}
