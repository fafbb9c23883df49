/*
 * Shows close-ups, each a child object named by its tag. Init hides every child. Show closes any
 * open close-up, turns on the up camera and the bottom bar's close button, shows the child and
 * reports the tag to onshow. Close hides it, turns the camera off only if Show turned it on, and
 * runs the callback given to Show.
 */
using System;
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// アップ画面（アイテムなどの拡大表示）。子のオブジェクトをタグと同じ名前で置き、開く時はアップカメラごと表示する。
	/// </summary>
	public class UpScreenManager : MonoBehaviour {
		BaseGameManager manager;
		Action<string> onshow;
		GameObject now;
		Action onclose;
		bool iscamera;	// 開く時にアップカメラを表示したか

		public bool IsUp {
			get { return now != null; }
		}

		// 何も映していない時は透過
		public bool IsColl {
			get { return !IsUp && !manager.GetCameraCon.GetUpCamera.IsActive; }
		}

		public void Init(BaseGameManager manager, Action<string> onshow) {
			this.manager = manager;
			this.onshow = onshow;
			for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(false);
		}

		public void Show(string uptag) {
			Show(uptag, null);
		}

		// callback はこのアップを閉じた時に呼ぶ
		public void Show(string uptag, Action callback) {
			Transform up = transform.Find(uptag);
			if (up == null) {
				Debug.LogWarning("アップ画面がありません: " + uptag);
				return;
			}
			Close(false);
			UpCamera upcamera = manager.GetCameraCon.GetUpCamera;
			// Remembers whether the camera was off, so closing does not hide a camera that
			// something else turned on.
			iscamera = !upcamera.IsActive;
			upcamera.IsActive = true;
			now = up.gameObject;
			now.SetActive(true);
			onclose = callback;
			manager.GetToolBar.Bottombar.UpClose.SetActive(true);
			onshow(uptag);
		}

		public void SelectShow(string uptag) {
			Show(uptag);
		}

		public void Close() {
			Close(true);
		}

		public void AllClose(bool issound) {
			Close(issound);
		}

		// 表示中ならそのアップを閉じる（オブジェクトは残るので SelectShow で開き直せる）
		public void RemoveUpObj(params string[] uptags) {
			if (now != null && Array.IndexOf(uptags, now.name) >= 0) Close(false);
		}

		void Close(bool issound) {
			if (now == null) return;
			if (issound) AudioController.Play("btn_close");
			now.SetActive(false);
			now = null;
			if (iscamera) manager.GetCameraCon.GetUpCamera.IsActive = false;
			manager.GetToolBar.Bottombar.UpClose.SetActive(false);
			// Cleared before the call, so a callback that opens another close-up keeps that
			// close-up's own callback.
			Action callback = onclose;
			onclose = null;
			if (callback != null) callback();
		}
	}
}
