/*
 * Runs the title screen. Start shows the cleared background sprites, waits for the XML loading
 * coroutine and picks the music. It then either shows the act package view or ends the incoming
 * fade and shows ads and the title animation. The button handlers share istap so that only one
 * scene change starts. isotherescape blocks Start and Stage Select while the player is away at the
 * external link, and it is cleared when the app resumes. IOnButton hides ads, plays a sound, then
 * locks the fade and transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Home : MonoBehaviour
{
	[SerializeField] private ActPackage_Old actpackage;
	[SerializeField] private AdEscapeBaner escape;
	[SerializeField] private GameObject dialog;
	[SerializeField] private Animator title;
	[SerializeField] private List<SpriteRenderer> bgcleareds;

	private bool istap;
	private bool isotherescape;

	IEnumerator Start ()
	{
		// クレアした場合はスプライト表示状態にする
		if (PlayerPrefs.GetInt ("stage8_clear") == 1) {
			// The stage8_clear flag chooses both these sprites and the music below; any value
			// other than 1 counts as not cleared.
			for (int i = 0; i < bgcleareds.Count; i++) {
				bgcleareds [i].enabled = true;
			}
		}

		// Xml待機
		yield return CoroutineCommon.Start (LoadXmlUtility.ILoad (true));

		if (Singleton<AdInterstitial>.Instance != null) {
			Singleton<AdInterstitial>.Instance.Init ();
		}
		escape.Init ();
		// BGM
		if (PlayerPrefs.GetInt ("stage8_clear") != 1) {
			AudioController.PlayMusic ("semi");
		} else {
			AudioController.PlayMusic ("semi_end");
		}

		// アクトパックの存在確認完了
		if (BlackBord.GetBool ("transit_severcheck") == true) {
			// 表示するかの確認
			bool isactpackage = actpackage.EnableDisplay();
			// When the server-check flag is set, the package view loads and the flag is cleared
			// after two seconds, so later visits take the fade branch below.
			if (isactpackage) {
				actpackage.LoadUniWebView();
				yield return new WaitForSeconds(2f);
				Handheld.StopActivityIndicator ();
				BlackBord.SetBool ("transit_severcheck", false);
			} else {
				OnActPackageClose ();
			}
		} else {
			CameraFade.IsFadeLock = false;
			yield return new WaitWhile (() => CameraFade.IsActive);
			AdShow ();
		}
	}

	// 広告表示
	private void AdShow(){
		if (Act.ActData.GetString ("adenable") == "adon") {
			escape.Show ();
		} else {
			if (Singleton<AdManager>.Instance != null) {
				// バナー表示
				Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			}
		}
		title.Play ("show");
	}

	// アクトパッケージを閉じる。
	public void OnActPackageClose(){
		AudioController.Play ("btn_close");
		actpackage.Close ();
		escape.Show ();
		title.Play ("show");
	}

	// 最初から
	public void OnGameStart(){
		if (CameraFade.IsActive || istap || isotherescape) {
			return;
		}
		istap = true;
		StartCoroutine (IOnButton ("OP",true));
	}

	// 継ぎからダイアログ
	public void OnDialogYes(){
		if (CameraFade.IsActive || istap) {
			return;
		}
		istap = true;
		StartCoroutine (IOnButton ("Stage01", true));
	}
	/// <summary>
	/// Same as OnDialogYes except the character is switched before the transition starts.
	/// </summary>
	public void OnDialogNo(){
		if (CameraFade.IsActive || istap) {
			return;
		}
		istap = true;
		// キャラ切替
		UI.CharaSwitch.Change();
		StartCoroutine (IOnButton ("Stage01", true));
	}

	// ステージ選択
	public void OnStageSelect(){
		if (CameraFade.IsActive || istap || isotherescape) {
			return;
		}
		istap = true;
		StartCoroutine (IOnButton ("Select"));
	}
	// 他の脱出ゲーム
	public void OnOtherEscape(){
		// Set without checking istap; it stays set until OnApplicationPause reports the app
		// resuming.
		isotherescape = true;
		string url = "https://other-games.example/";

		Application.OpenURL (url);
	}

	// 他の脱出ゲームのリンクから戻ったら、最初から・ステージ選択を受け付ける
	private void OnApplicationPause(bool pause){
		if (!pause) {
			isotherescape = false;
		}
	}

	private IEnumerator IOnButton(string scenename,bool isstart=false){
		// Ads are hidden only when an AdManager instance exists; with none, even the escape banner
		// stays shown.
		if (Singleton<AdManager>.Instance != null) {
			if (Act.ActData.GetString ("adenable") == "adon") {
				escape.Hide ();
			} else {
				// バナー非表示
				Singleton<AdManager>.Instance.BannerHide (string.Empty);
			}
		}
		AudioObject audio = AudioController.Play (isstart ? "bell" : "btn");
		// Falls back to 0.2 seconds when no audio object is returned.
		yield return new WaitForSeconds (audio == null ? 0.2f : audio.clipLength);
		CameraFade.IsFadeLock = true;
		yield return CameraFade.Trans (0.5f, scenename);
		yield break;
	}

	// バグ報告
	public void OnMail(){
		if (CameraFade.IsActive || istap) {
			return;
		}
		AudioController.Play ("btn");
		string mailaddress = "bugreport@game-support.example";
		string subject = PublicMethod.StringBuild ("android"," ","1.0.4"," ","あの夏","：不具合報告");
		subject = PublicMethod.StringBuild (PublicMethod.MyEscapeURL (subject));
		// 送信先情報
		string url = PublicMethod.StringBuild("mailto:",mailaddress,"?subject=",subject);
		Application.OpenURL (url);
	}

	public void OnContinue(){
		if (CameraFade.IsActive || istap) {
			return;
		}
		istap = true;
		StartCoroutine (IOnButton ("Stage01"));
	}

	public void OpenPolicy(){
	}
}
