/*
 * Keeps a cover alpha on a hidden component that survives scene loads, so fades and transitions
 * started here keep running through LoadScene. Start fades to fully covered or fully uncovered.
 * The scene Trans covers, loads the scene, waits while IsFadeLock is set and then uncovers. The
 * action Trans covers, runs the action and then uncovers. Each routine raises running for its
 * whole span; IsActive exposes this and BaseGameManager uses it to block input.
 * BaseGameManager.Start clears IsFadeLock to release a transition held on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

/// <summary>
/// 画面を覆うカバーのフェードとシーン遷移。シーンを跨いで残るオブジェクトで動く。
/// </summary>
public static class CameraFade
{
	public enum Mode
	{
		In,		// カバーで覆う
		Out		// カバーを外す
	}

	private class Cover : MonoBehaviour
	{
		public float alpha;
		/// <summary>
		/// Set to 1 when a scene load starts and lowered only by ILoadingTextFadeOut.
		/// </summary>
		public float loadingalpha;
		public bool islock;
		/// <summary>
		/// Count of routines in progress. Overlapping fades each add one.
		/// </summary>
		public int running;
	}

	private static Cover cover;

	/// <summary>
	/// Created on first use and marked DontDestroyOnLoad, and created again if it has been
	/// destroyed.
	/// </summary>
	private static Cover Host {
		get {
			if (cover == null) {
				GameObject go = new GameObject ("[CameraFade]");
				UnityEngine.Object.DontDestroyOnLoad (go);
				cover = go.AddComponent<Cover> ();
			}
			return cover;
		}
	}

	// 次のシーンに「フェード中」を伝える。解除されるまで遷移後のカバーを外さない
	public static bool IsFadeLock {
		get { return Host.islock; }
		set { Host.islock = value; }
	}

	// フェード・遷移の実行中
	public static bool IsActive {
		get { return Host.running > 0; }
	}

	// カバーの不透明度（0:見える 1:覆われている）
	public static float Alpha {
		get { return Host.alpha; }
	}

	public static void SetCameraActive(bool isactive){
		// Sets alpha at once without fading. true means covered.
		Host.alpha = isactive ? 1f : 0f;
	}

	public static Coroutine Start(Mode mode, float time){
		return Host.StartCoroutine (IStart (mode == Mode.In ? 1f : 0f, time));
	}

	public static Coroutine Trans(float time, string scenename){
		// Adds no extra wait after the lock clears.
		return Trans (time, scenename, 0f);
	}

	// time で覆ってシーンを読み込み、ロック解除後 wait 待ってから time で外す
	public static Coroutine Trans(float time, string scenename, float wait){
		Debug.Log ("[scene] -> " + scenename);
		return Host.StartCoroutine (ITrans (time, scenename, wait));
	}

	public static Coroutine Trans(float time, float wait, Action action){
		return Trans (time, wait, Color.black, action);
	}

	// color で覆い、覆われている間に action を呼び、wait 待ってから外す
	public static Coroutine Trans(float time, float wait, Color color, Action action){
		return Host.StartCoroutine (ITrans (time, wait, color, action));
	}

	public static IEnumerator ILoadingTextFadeOut(float time){
		Cover host = Host;
		float from = host.loadingalpha;
		for (float t = 0f; t < time; t += Time.deltaTime) {
			host.loadingalpha = Mathf.Lerp (from, 0f, t / time);
			yield return null;
		}
		host.loadingalpha = 0f;
	}

	private static IEnumerator IStart(float target, float time){
		Host.running++;
		yield return IFade (target, time);
		Host.running--;
	}

	private static IEnumerator ITrans(float time, string scenename, float wait){
		Cover host = Host;
		host.running++;
		yield return IFade (1f, time);
		host.loadingalpha = 1f;
		SceneManager.LoadScene (scenename);
		// 読み込みはこのフレームの終わり
		yield return null;
		// Holds the cover until IsFadeLock is cleared, for example by BaseGameManager.Start.
		while (host.islock) {
			yield return null;
		}
		if (wait > 0f) {
			yield return new WaitForSeconds (wait);
		}
		yield return IFade (0f, time);
		host.running--;
	}

	private static IEnumerator ITrans(float time, float wait, Color color, Action action){
		Cover host = Host;
		host.running++;
		yield return IFade (1f, time);
		if (action != null) {
			action ();
		}
		if (wait > 0f) {
			yield return new WaitForSeconds (wait);
		}
		yield return IFade (0f, time);
		host.running--;
	}

	/// <summary>
	/// Lerps from the current alpha, so a fade started midway carries on from there. For example,
	/// going from 1 to 0 over 0.5 s gives about 0.5 at 0.25 s. With time 0 or less the loop is
	/// skipped and alpha jumps to the target.
	/// </summary>
	private static IEnumerator IFade(float target, float time){
		Cover host = Host;
		float from = host.alpha;
		for (float t = 0f; t < time; t += Time.deltaTime) {
			host.alpha = Mathf.Lerp (from, target, t / time);
			yield return null;
		}
		host.alpha = target;
	}
}
