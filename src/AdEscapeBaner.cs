using UnityEngine;

/// <summary>
/// 自社の脱出ゲーム紹介バナー。表示／非表示の状態だけを持つ。
/// </summary>
public class AdEscapeBaner : MonoBehaviour
{
	/// <summary>
	/// Stays false until Show; Init resets it.
	/// </summary>
	public bool IsShow { get; private set; }

	public void Init(){
		IsShow = false;
	}

	public void Show(){
		IsShow = true;
		Debug.Log ("[escape banner] show");
	}

	public void Hide(){
		IsShow = false;
		Debug.Log ("[escape banner] hide");
	}
}
