// Stand-in for UnityEngine.Input: the touches and the mouse that the host sets (Input.SetTouch/ClearTouches/SetMouse are the
// stand-in's own members); mouse button edges are found frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static bool pressed, pressedLastFrame, down, up;

		public static Touch[] touches => touchList.ToArray();
		public static Touch GetTouch(int index) => touchList[index];
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		// The touch of finger 0 at a screen point (pixels) in the given phase; it stays until changed or cleared.
		public static void SetTouch(Vector2 screenPosition, TouchPhase phase)
		{
			touchList.Clear();
			touchList.Add(new Touch { position = screenPosition, phase = phase });
		}
		public static void ClearTouches() => touchList.Clear();
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			Input.pressed = pressed;
		}

		internal static void BeginFrame()
		{
			down = pressed && !pressedLastFrame;
			up = !pressed && pressedLastFrame;
			pressedLastFrame = pressed;
		}
		internal static void Reset()
		{
			touchList.Clear();
			pressed = pressedLastFrame = down = up = false;
			mousePosition = Vector3.zero;
		}
	}
}
