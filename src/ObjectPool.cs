/*
 * Reuses instances per prefab. GetGameObject returns the first inactive instance, reactivated, or
 * else instantiates a new one parented under the pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タップエフェクトなどを使い回すプール。非アクティブになったものを再利用する。
/// </summary>
public class ObjectPool : MonoBehaviour {
	static ObjectPool instance;
	Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static void PoolCheck() {
		if (instance == null) instance = FindObjectOfType<ObjectPool>();
	}

	public static GameObject GetGameObject(GameObject prefab) {
		List<GameObject> list;
		// instance must already be set, for example by PoolCheck, before this runs.
		if (!instance.pools.TryGetValue(prefab, out list)) {
			list = new List<GameObject>();
			instance.pools.Add(prefab, list);
		}
		for (int i = 0; i < list.Count; i++) {
			// Destroyed entries are skipped but stay in the list.
			if (list[i] != null && !list[i].activeSelf) {
				list[i].SetActive(true);
				return list[i];
			}
		}
		GameObject obj = Instantiate(prefab);
		obj.transform.SetParent(instance.transform);
		list.Add(obj);
		return obj;
	}
}
