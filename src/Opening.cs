/*
 * Plays the opening. After the incoming fade, or a fresh two-second fade-out, and a two-second
 * pause, it shows one text page, fades out the music over one second, locks the fade and
 * transitions to Stage01.
 */
using UnityEngine;
using System.Collections;

public class Opening : MonoBehaviour
{
	[SerializeField] private UI.UIToolBar toolbar;
	[SerializeField] private UI.UITextWindow textwindow;

	private void Awake(){
		toolbar.Init ();
		textwindow.Init (null);
	}

	IEnumerator Start ()
	{
		AudioController.PlayMusic ("semi");

		// スタート確認
		if (CameraFade.IsFadeLock) {
			CameraFade.IsFadeLock = false;
			yield return new WaitWhile (() => CameraFade.IsActive);
		}else{
			CameraFade.SetCameraActive(true);
			yield return CameraFade.Start (CameraFade.Mode.Out,2f);
		}

		yield return CoroutineCommon.Wait	(2f);
		yield return textwindow.OnGameOutShow("op","op");

		AudioController.StopMusic (1f);
		CameraFade.IsFadeLock = true;
		yield return CameraFade.Trans (1f, "Stage01", 1f);
	}
}
