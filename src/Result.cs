/*
 * Runs the result screen. After any incoming fade and a two-second pause it fades in the credits,
 * then offers review, home, stage select and bug-report buttons. Declining a review hides the
 * review panel and fades in the GUI. OnHome and OnSelect share istap, so only the first tap starts
 * a scene change, which stops the music, plays a click and transitions under a fade lock.
 */
using UnityEngine;
using System.Collections;

public class Result : MonoBehaviour
{
	[SerializeField] private TweenAlpha credit;
	[SerializeField] private GameObject review;
	[SerializeField] private TweenAlpha gui;

	private bool istap;

	IEnumerator Start() {
		AudioController.PlayMusic ("op_end");

		// スタート確認
		if (CameraFade.IsFadeLock) {
			CameraFade.IsFadeLock = false;
			yield return new WaitWhile (() => CameraFade.IsActive);
		} 
		yield return CoroutineCommon.Wait (2f);
		credit.PlayForward ();
	}
	public void OnReview(){
		if (SingletonMonoBehaviour<AudioController>.Instance != null) {
			AudioController.Play ("item_up");
		}
		// Records the review in PlayerPrefs and sets the interstitial exclusion flag before
		// opening the review URL taken from the act data.
		PlayerPrefs.SetInt ("レビュー", 1);
		AdInterstitial.IsExclusion = true;
		Application.OpenURL (Act.ActData.GetString("reviewurl"));
	}
	public void OnNotReview(){
		review.SetActive (false);
		gui.PlayForward ();
	}
	// ホームへ
	public void OnHome(){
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
		// 送信先情報
		string url = PublicMethod.StringBuild("mailto:",mailaddress,"?subject=",subject);
		Application.OpenURL (url);
	}
	private IEnumerator OnButton(string scenename,IEnumerator ienumerator=null){
		AudioController.StopMusic (0.5f);
		AudioObject audio = AudioController.Play ("btn");
		yield return new WaitForSeconds (audio != null ? audio.clipLength : 0f);
		CameraFade.IsFadeLock = true;
		yield return CameraFade.Trans (0.5f, scenename);
		yield break;
	}
}
