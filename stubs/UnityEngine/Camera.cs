// Stand-in for UnityEngine.Camera: an orthographic camera looking along +z from its position; maps screen pixels
// (Screen.width x Screen.height) to world points and back; Camera.main and Camera.allCameras.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Half the visible height in world units (the engine's default orthographic size).
		const float Size = 5f;
		public int cullingMask { get; set; } = -1;

		public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float sh = Screen.height / 2f, sw = Screen.width / 2f;
			var cam = transform.position;
			return new Vector3(cam.x + (p.x - sw) / sh * Size, cam.y + (p.y - sh) / sh * Size, cam.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var cam = transform.position;
			float sh = Screen.height / 2f, sw = Screen.width / 2f;
			return new Vector3(sw + (w.x - cam.x) / Size * sh, sh + (w.y - cam.y) / Size * sh, w.z - cam.z);
		}

		// See Physics: no 3D collider exists for a ray to hit.
		public Ray ScreenPointToRay(Vector3 p) => new Ray();
	}
}
