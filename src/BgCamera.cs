/*
 * Wraps the Camera on the same GameObject, fetched once and cached, to turn screen positions into
 * world points.
 */
using UnityEngine;

/// <summary>
/// 背景を映すカメラ。タップ位置を背景のワールド座標にする。
/// </summary>
public class BgCamera : MonoBehaviour {
	Camera cam;

	Camera Cam {
		get {
			if (cam == null) cam = GetComponent<Camera>();
			return cam;
		}
	}

	public Vector3 ScreenToWorldPoint(Vector3 position) {
		return Cam.ScreenToWorldPoint(position);
	}
}
