/*
 * One stage button on the selection screen. Setting Index also writes it to the number label.
 * SetRelease switches the released and disabled sprites and the collider together. OnButtonTap
 * raises OnButtonClick with the index so the listener knows which stage was tapped.
 */
using UnityEngine;
using System;
using TMPro;

namespace UI.StageSelect
{
	public class UIStageLevel : MonoBehaviour {
		#region call back
		public event ButtonTap OnButtonClick;
		#endregion

		[SerializeField] private UI2DSprite release;
		[SerializeField] private UI2DSprite disable;
		[SerializeField] private UI2DSprite clear;
		[SerializeField] private UILabel number;
		[SerializeField] private UILabel selection;
		[SerializeField] private Collider2D coll;

		private int index;
		private Transform cache;

		// #########################################################################
		// 番号
		public int Index {
			get {
				return index;
			}
			set {
				index = value;
				// Keeps the label in step with the index: Index = 3 shows "3".
				Number = index.ToString();
			}
		}

		// トランスフォーム
		public Transform Cache {
			get {
				if (cache == null) {
					cache = transform;
				}
				return cache;
			}
		}

		// -- ゲッター --
		// 親オブジェクト
		public GameObject Parent {
			get {
				return Cache.parent.gameObject;
			}
		}

		// クリア済みか
		public bool IsClear {
			get {
				return clear.enabled;
			}
			set {
				clear.enabled = value;
			}
		}

		// リリースされているか
		public void SetRelease(bool isrelease,string value){
			IsRelease = isrelease;
			release.enabled = isrelease;
			// The disabled sprite always shows the opposite of the released one, and the collider
			// follows release, so locked stages take no taps.
			disable.enabled = !release.enabled;
			coll.enabled = isrelease;
			if (isrelease) {
				Selection = value;
			} else {
				Color col = Color.white;
				ColorUtility.TryParseHtmlString ("#CEBDB8", out col);
				// A locked stage hides its title behind a placeholder, clears the spacing and
				// tints both labels; the released branch only sets the title.
				selection.text = "？？？？？？";
				selection.spacingX = 0;
				selection.spacingY = 0;
				selection.floatSpacingX = 0;
				selection.floatSpacingY = 0;
				selection.color = col;
				number.color = col;
			}
		}
		public bool IsRelease {
			get;
			private set;
		}
		// 数字
		public string Number {
			get {
				return number.text;
			}
			set {
				number.text = value;
			}
		}
		// セレクタ的なタイトル
		public string Selection {
			get {
				return selection.text;
			}
			set {
				selection.text = value;
			}
		}

		public void OnButtonTap(){
			if (OnButtonClick != null) {
				OnButtonClick (Index);
			}
		}
	}
}
