/*
 * Camera for the close-up screen. IsActive shows or hides its whole object, and both point
 * conversions use the Camera component, which is found on first use and then cached.
 */
using UnityEngine;

/// <summary>
/// アップ画面（枠と拡大表示）を映すカメラ。オブジェクトごと表示を切り替える。
/// </summary>
public class UpCamera : MonoBehaviour {
	public enum CameraType {
		Camera2D,
		Camera3D,
	}

	public CameraType cameratype = CameraType.Camera2D;

	Camera cam;

	Camera Cam {
		get {
			if (cam == null) cam = GetComponent<Camera>();
			return cam;
		}
	}

	// アップ画面の枠ごと表示・非表示
	public bool IsActive {
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	public Vector3 ScreenToWorldPoint(Vector3 position) {
		return Cam.ScreenToWorldPoint(position);
	}

	public Ray ScreenPointToRay(Vector3 position) {
		return Cam.ScreenPointToRay(position);
	}
}
