/*
 * A tappable background object whose parent, local position, local rotation and world position can
 * be set from outside.
 */
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 背景のタップオブジェクト。位置や親も動かせる。
	/// </summary>
	public class BgObjEvent : IObjEvent {
		// 親を付け替える（最後の子になる）
		public Transform Parent {
			// SetParent keeps the world position here, so the local position changes instead.
			set { transform.SetParent(value); }
		}

		public Vector3 LocalPosition {
			set { transform.localPosition = value; }
		}

		public Quaternion LocalRotation {
			set { transform.localRotation = value; }
		}

		public Vector3 Position {
			get { return transform.position; }
			set { transform.position = value; }
		}
	}
}
