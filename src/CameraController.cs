/*
 * Holds inspector references to the background camera and the close-up camera and exposes them
 * read-only.
 */
using UnityEngine;

/// <summary>
/// 背景カメラとアップカメラをまとめる。
/// </summary>
public class CameraController : MonoBehaviour {
	[SerializeField] BgCamera bgcamera;
	[SerializeField] UpCamera upcamera;

	public BgCamera GetBgCamera {
		get { return bgcamera; }
	}

	public UpCamera GetUpCamera {
		get { return upcamera; }
	}
}
