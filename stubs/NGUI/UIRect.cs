// Stand-in for NGUI's UIRect: the base of widgets and panels; caches its transform and game object and carries an alpha.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	Transform mTrans;
	GameObject mGo;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
	public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

	public abstract float alpha { get; set; }

	// Anchors to other rectangles are not modelled: there is no layout to bring up to date.
	public void UpdateAnchors() { }
}
