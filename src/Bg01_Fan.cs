/*
 * Switches a fan between on and off, plays the matching "on" or "off" state on the background and
 * close-up animators, and plays the "fan" sound only while the fan is on and the current
 * background is "居間".
 */
using UnityEngine;

/// <summary>
/// 居間の扇風機。スイッチで回転を切り替え、居間にいる間だけ回る音を鳴らす。
/// スイッチのアニメーションの最後で StageBehavior.Bg01Fan_AnimaFinish を呼ぶ。
/// </summary>
public class Bg01_Fan : MonoBehaviour {
	[SerializeField] Animator anima;	// 背景の扇風機
	[SerializeField] Animator upanima;	// アップの扇風機
	[SerializeField] bool ison;	// 回っているか

	/// <summary>
	/// The last background tag passed in, so Switch can re-check the sound.
	/// </summary>
	string bgtag;

	public void Init(string bgtag) {
		Play(anima);
		BgSoundEnable(bgtag);
	}

	public void BgSoundEnable(string bgtag) {
		this.bgtag = bgtag;
		if (ison && bgtag == "居間") {
			// Skips restarting a sound that is already playing.
			if (!AudioController.IsPlaying("fan")) AudioController.Play("fan");
		} else {
			AudioController.Stop("fan");
		}
	}

	// アップで開いた時は背景と同じ状態で回す
	public void Up() {
		Play(upanima);
	}

	// 閉じたアップの扇風機は止めておく
	public void UpClose() {
		// Forced off whatever ison says. Up restores the right state.
		if (upanima != null) upanima.Play("off");
	}

	public void Switch() {
		ison = !ison;
		AudioController.Play("pa");
		Play(anima);
		if (upanima != null && upanima.isActiveAndEnabled) Play(upanima);	// 開いているアップの扇風機も
		BgSoundEnable(bgtag);
	}

	void Play(Animator target) {
		if (target != null) target.Play(ison ? "on" : "off");
	}
}
