// Stand-in for UnityEngine.Camera: maps screen pixels (Screen.width x Screen.height) to world points and back, orthographic or
// perspective, looking along +z from its position (camera rotation is not applied); Camera.main and Camera.allCameras.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public int cullingMask { get; set; } = -1;

		public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

		// Half the visible height in world units at distance z in front of the camera.
		float HalfHeight(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float hh = HalfHeight(p.z), sh = Screen.height / 2f, sw = Screen.width / 2f;
			var cam = transform.position;
			return new Vector3(cam.x + (p.x - sw) / sh * hh, cam.y + (p.y - sh) / sh * hh, cam.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var cam = transform.position;
			float z = w.z - cam.z, hh = HalfHeight(z), sh = Screen.height / 2f, sw = Screen.width / 2f;
			if (hh == 0) return new Vector3(sw, sh, z);
			return new Vector3(sw + (w.x - cam.x) / hh * sh, sh + (w.y - cam.y) / hh * sh, z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), Vector3.forward);
			var cam = transform.position;
			return new Ray(cam, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - cam);
		}
	}
}
