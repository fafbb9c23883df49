// Stand-in for UnityEngine.GameObject: active state, layer, tag, the component list (found by type or interface, children too).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keep;	// DontDestroyOnLoad (only read on root objects)
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tr = new Transform();
			tr.gameObject_ = this;
			this.components.Add(tr);
			EngineLoop.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => tr;
		/// <summary>
		/// Any int is kept as the layer here, where Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is kept as the tag here, unlike Unity, which throws for a tag the project
		/// does not define.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => !destroyed && activeSelf_ && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
		public SceneManagement.Scene scene => new SceneManagement.Scene(tr.root.gameObject.keep ? "DontDestroyOnLoad" : SceneManagement.SceneManager.activeName);

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			EngineLoop.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				EngineLoop.behaviours.Add(mb);
				EngineLoop.Refresh(mb);
			}
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			if (includeInactive || activeInHierarchy)
			{
				var c = GetComponent(type);
				if (c != null) return c;
			}
			foreach (var child in tr.children)
			{
				var c = child.gameObject.GetComponentInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.components.OfType<T>());
			foreach (var child in go.tr.children) Collect(child.gameObject, includeInactive, list);
		}
	}
}
