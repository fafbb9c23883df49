/*
 * Plays the ending scene as a fixed timed sequence, then handles the buttons for leaving it. Awake
 * prepares the toolbar and text window so that Start can drive them. Start waits out the fade,
 * shows the text pages in order with sound cues between them, and finally plays the GUI's "show"
 * animation. OnHome and OnSelect share istap, so only the first navigation tap starts a scene
 * change.
 */
using UnityEngine;
using System.Collections;

public class Ending : MonoBehaviour
{
	[SerializeField] private UI.UIToolBar toolbar;
	[SerializeField] private UI.UITextWindow textwindow;
	[SerializeField] private Animator gui;

	private bool istap;

	private void Awake(){
		toolbar.Init ();
		textwindow.Init (null);
	}

	IEnumerator Start ()
	{
		AudioController.PlayMusic ("semi_end");

		// スタート確認
		if (CameraFade.IsFadeLock) {
			// If the previous scene locked the fade before its transition, unlock it and wait for
			// that fade to end; otherwise turn the fade camera on and run a fresh two-second
			// fade-out.
			CameraFade.IsFadeLock = false;
			yield return new WaitWhile (() => CameraFade.IsActive);
		} else {
			CameraFade.SetCameraActive(true);
			yield return CameraFade.Start (CameraFade.Mode.Out, 2f);
		}

		yield return CoroutineCommon.Wait (2f);
		yield return textwindow.OnGameOutShow ("ed", "ed1");
		AudioObject weed = AudioController.Play ("weed");
		// Waits as long as the clip; when Play returns no audio object the wait is zero and the
		// next page follows at once.
		yield return CoroutineCommon.Wait	(weed != null ? weed.clipLength : 0f);
		yield return textwindow.OnGameOutShow ("ed", "ed2");
		yield return CoroutineCommon.Wait	(1f);
		yield return textwindow.OnGameOutShow ("ed", "ed3");
		// リザルト
		AudioController.Play ("result");
		yield return CoroutineCommon.Wait	(0.5f);
		yield return textwindow.OnGameOutShow ("ed", "ed4");
		yield return CoroutineCommon.Wait	(1f);
		yield return textwindow.OnGameOutShow ("ed", "ed5",false,3f);
		yield return textwindow.OnGameOutShow ("ed", "ed6",false,4f);
		textwindow.OnSend ();

		yield return CoroutineCommon.Wait	(2f);
		gui.Play ("show");
	}

	// レビュー
	public void OnReview(){
		if (SingletonMonoBehaviour<AudioController>.Instance != null) {
			AudioController.Play ("item_up");
		}
		PlayerPrefs.SetInt ("レビュー", 1);
		AdInterstitial.IsExclusion = true;
		Application.OpenURL (Act.ActData.GetString("reviewurl"));
	}
	// レビューしない
	public void OnNotReview(){
		OnHome();
	}
	// ホームへ
	public void OnHome(){
		// istap is never cleared here, so after one accepted tap every further Home or Select tap
		// is ignored, as are taps during an active fade.
		if (CameraFade.IsActive || istap) {
			return;
		}
		istap = true;
		StartCoroutine (OnButton ("Home"));
	}
	// 戻る
	public void OnSelect(){
		if (CameraFade.IsActive || istap) {
			return;
		}
		istap = true;
		StartCoroutine (OnButton ("Select"));
	}
	// バグ報告
	public void OnMail(){
		AudioController.Play ("btn");
		string mailaddress = "bugreport@game-support.example";
		string subject = PublicMethod.StringBuild ("android"," ","1.0.4"," ","あの夏","：不具合報告");
		subject = PublicMethod.StringBuild (PublicMethod.MyEscapeURL (subject));
		string url = PublicMethod.StringBuild("mailto:",mailaddress,"?subject=",subject);
		Application.OpenURL (url);
	}
	private IEnumerator OnButton(string scenename,IEnumerator ienumerator=null){
		AudioController.StopMusic (0.5f);
		AudioObject audio = AudioController.Play ("btn");
		yield return new WaitForSeconds (audio != null ? audio.clipLength : 0f);
		// Locking the fade makes the next scene's Start wait for this fade instead of starting its
		// own.
		CameraFade.IsFadeLock = true;
		yield return CameraFade.Trans (0.5f, scenename);
		yield break;
	}
}
