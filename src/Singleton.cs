/*
 * Base for a component that is unique in its scene. Instance finds one when none is registered.
 * CheckInstance keeps the registered component, destroys any other's GameObject and returns false
 * for it.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけ置くコンポーネントの基底。Instance は居なければ null。
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}

	// 最初のインスタンスを残し、二つ目は破棄する
	protected bool CheckInstance(){
		if (instance == null || instance == this) {
			instance = this as T;
			return true;
		}
		Destroy (gameObject);
		return false;
	}
}
