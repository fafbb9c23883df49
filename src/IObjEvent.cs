/*
 * Base for tappable objects. OnDown and OnUp are UnityEvents set in the scene and fired by
 * ButtonDown and ButtonUp. isbuttondown and isbuttonup are exposed so a caller can decide which of
 * the two to fire. IsActive toggles the whole GameObject, while IsRender and IsColl toggle only
 * the SpriteRenderer or only the Collider2D.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EscapeSystem {
	/// <summary>
	/// タップされるオブジェクトの基底。InputEventTrigger から呼ばれ、シーンで設定したイベントを実行する。
	/// </summary>
	public abstract class IObjEvent : MonoBehaviour {
		public enum ObjType {
			Normal,	// 押す・離すを1フレームに1回だけ受け取る
			Repeat,	// 同じフレームでも続けて受け取る
		}

		public ObjType type = ObjType.Normal;
		[SerializeField] bool isbuttondown = false;	// 押した時のイベントを受け取るか
		[SerializeField] bool isbuttonup = true;	// 離した時(タップ)のイベントを受け取るか

		// シーンで設定するイベント（例: タップでステージの OnXxx を呼ぶ）
		public UnityEvent OnDown = new UnityEvent();
		public UnityEvent OnUp = new UnityEvent();

		public bool IsButtonDown {
			get { return isbuttondown; }
		}

		public bool IsButtonUp {
			get { return isbuttonup; }
		}

		// 表示とタップの有無
		public bool IsActive {
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		// 描画だけの切り替え（コライダーはそのまま）
		public bool IsRender {
			// Fetches the SpriteRenderer on each call, so the object needs one, just as IsColl
			// needs a Collider2D.
			get { return GetComponent<SpriteRenderer>().enabled; }
			set { GetComponent<SpriteRenderer>().enabled = value; }
		}

		// コライダーだけの切り替え
		public bool IsColl {
			get { return GetComponent<Collider2D>().enabled; }
			set { GetComponent<Collider2D>().enabled = value; }
		}

		public void ButtonDown() {
			OnDown.Invoke();
		}

		public void ButtonUp() {
			OnUp.Invoke();
		}

		// ドラッグで使うオブジェクトはないので、移動・停止は受け取るだけ
		public void ButtonMove() {
		}

		public void ButtonMoved() {
		}

		public void ButtonStay() {
		}
	}
}
