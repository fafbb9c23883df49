/*
 * Runs coroutines on a hidden component created on first use and kept across scene loads, so they
 * outlive the scene that started them.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// シーンを跨いで残る隠しオブジェクトでコルーチンを回す。
/// </summary>
public static class CoroutineCommon
{
	private class Runner : MonoBehaviour { }

	private static Runner runner;

	private static Runner Host {
		get {
			if (runner == null) {
				GameObject go = new GameObject ("[CoroutineCommon]");
				UnityEngine.Object.DontDestroyOnLoad (go);
				runner = go.AddComponent<Runner> ();
			}
			return runner;
		}
	}

	public static Coroutine Start(IEnumerator routine){
		return Host.StartCoroutine (routine);
	}

	public static void Stop(IEnumerator routine){
		// Stops only a routine that was started with this same enumerator object.
		Host.StopCoroutine (routine);
	}

	public static WaitForSeconds Wait(float time){
		return new WaitForSeconds (time);
	}

	// 次のフレームで action を呼ぶ
	public static Coroutine Wait(Action action){
		return Start (INextFrame (action));
	}

	private static IEnumerator INextFrame(Action action){
		yield return null;
		action ();
	}
}
