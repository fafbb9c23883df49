// Stand-in for UnityEngine.Camera: an orthographic camera looking along +z from its position; maps screen pixels
// (Screen.width x Screen.height) to world points and back; Camera.main and Camera.allCameras.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public int cullingMask { get; set; } = -1;

		public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hh = orthographicSize, sh = Screen.height / 2f, sw = Screen.width / 2f;
			var cam = transform.position;
			return new Vector3(cam.x + (p.x - sw) / sh * hh, cam.y + (p.y - sh) / sh * hh, cam.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var cam = transform.position;
			float hh = orthographicSize, sh = Screen.height / 2f, sw = Screen.width / 2f;
			return new Vector3(sw + (w.x - cam.x) / hh * sh, sh + (w.y - cam.y) / hh * sh, w.z - cam.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
	}
}
