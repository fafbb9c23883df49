// Stand-in for NGUI's UICamera: marks the camera that draws the UI; gives that Camera (cachedCamera) and the first enabled one's (mainCamera).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();
	Camera mCam;

	public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	public static Camera mainCamera
	{
		get
		{
			foreach (var c in list) if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c.cachedCamera;
			return null;
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }
}
