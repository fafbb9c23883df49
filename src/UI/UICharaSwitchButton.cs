/*
 * Drives a slider that flips CharaSwitch. Init hooks buttonevent to the text window's label
 * change, and when the switch is off it swaps the tween's ends and parks the slider at the
 * original end point. OnHintSlider plays the tween, flips and saves CharaSwitch, then raises
 * buttonevent.
 */
using System;
using UnityEngine;

namespace UI {
	public class UICharaSwitchButton : MonoBehaviour, IUIObject {
		[SerializeField] TweenPosition sliderbutton;
		bool isswitch;
		BaseGameManager manager;
		public event Action buttonevent;

		Vector3 from_point;
		Vector3 to_point;
		float duration;

		public void Init(BaseGameManager _manager) {
			manager = _manager;
			buttonevent += manager.GetTextWindow.SerifLabelChange;

			from_point = sliderbutton.from;
			to_point = sliderbutton.to;
			duration = sliderbutton.duration;

			if (!CharaSwitch.IsChara) {
				sliderbutton.ResetToBeginning();
				sliderbutton.from = to_point;
				sliderbutton.to = from_point;
				sliderbutton.duration = duration;
				sliderbutton.enabled = false;
				sliderbutton.cachedTransform.localPosition = to_point;
			}
		}

		public void OnHintSlider() {
			isswitch = !isswitch;
			sliderbutton.Play(isswitch);
			CharaSwitch.Change();
			if (buttonevent != null) buttonevent();
		}

		public void SliderTweenFinish() {
		}
	}
}
