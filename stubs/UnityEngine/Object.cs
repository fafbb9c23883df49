// Stand-in for UnityEngine.Object: name, the engine's null for destroyed objects, Destroy, Instantiate (a deep clone of a GameObject),
// FindObjectOfType, DontDestroyOnLoad; and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objname = "";
		static int nextId;
		readonly int id = ++nextId;

		public virtual string name { get => objname; set => objname = value ?? ""; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => id;

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Destroy takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			EngineLoop.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// The root is marked here, where Unity keeps only a root object and just warns for a
			// child.
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			// Only GameObjects and their components are searched here, unlike Unity, whose search
			// also finds other loaded objects such as ScriptableObject instances.
			foreach (var go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.components)
					if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

		// Clones the whole GameObject (or the GameObject of a component): objects, components and their serialized fields,
		// with references to objects inside the cloned hierarchy pointed at their copies. Awake/OnEnable run after the copy.
		static Object Clone(Object original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcgo = original as GameObject ?? (original as Component)?.gameObject;
			// Any other object comes back itself, not copied, unlike Unity, which makes a new copy
			// of a ScriptableObject.
			if (srcgo == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			EngineLoop.suspend++;
			try
			{
				clone = CloneTree(srcgo, map);
				clone.name = srcgo.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
				if (parent != null) clone.transform.SetParent(parent, false);
			}
			finally { EngineLoop.suspend--; }
			EngineLoop.RefreshTree(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			map[src] = go;
			map[src.transform] = go.transform;
			go.activeSelf_ = src.activeSelf_;
			go.layer = src.layer;
			go.tag = src.tag;
			var st = src.transform;
			go.transform.localPosition = st.localPosition;
			go.transform.localRotation = st.localRotation;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var nc = go.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)nc).enabledSelf = b.enabledSelf;
				map[c] = nc;
			}
			foreach (var child in st.children)
			{
				var ng = CloneTree(child.gameObject, map);
				ng.transform.SetParent(go.transform, false);
			}
			return go;
		}

		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(Component src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
			{
				bool standin = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!standin && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array arr)
			{
				var na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) nl.Add(CopyValue(e, map));
				return nl;
			}
			// Any other value, a class instance included, is shared with the original, whereas
			// Unity gives the copy its own instance of a serializable class and skips types it
			// cannot serialize.
			return v;
		}
	}

	// Stand-in for UnityEngine.ScriptableObject: a data asset made in code (CreateInstance).
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			var so = (T)Activator.CreateInstance(typeof(T), true);
			EngineLoop.Send(so, "Awake");
			EngineLoop.Send(so, "OnEnable");
			return so;
		}
	}
}
