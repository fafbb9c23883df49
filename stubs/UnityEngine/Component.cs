// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the parts attached to a GameObject, their enabled state and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject => gameObject_;
		public Transform transform => gameObject_?.transform;
		public override string name { get => gameObject_ != null ? gameObject_.name : base.name; set { if (gameObject_ != null) gameObject_.name = value; else base.name = value; } }

		public T GetComponent<T>() => gameObject_.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject_.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject_.GetComponentInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject_.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		public bool enabled
		{
			get => enabledSelf;
			set
			{
				if (enabledSelf == value) return;
				enabledSelf = value;
				if (this is MonoBehaviour mb) EngineLoop.Refresh(mb);
			}
		}
		public bool isActiveAndEnabled => enabledSelf && !destroyed && gameObject_ != null && gameObject_.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (destroyed || !gameObject_.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			EngineLoop.coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var co in EngineLoop.coroutines.ToArray())
				if (co.owner == this && co.root == routine) co.Stop();
		}
	}
}
