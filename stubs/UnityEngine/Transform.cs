// Stand-in for UnityEngine.Transform: the parent/child tree with local and world position. The game sets no scale and only
// the identity rotation, so the rotation is only kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		internal Transform() { }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (var t = p; t != null; t = t.parentT) if (t == this) return;
			Vector3 pos = position;
			bool wasKept = root.gameObject.keep;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (p == null) gameObject.keep = wasKept;
			if (worldPositionStays) position = pos;
			EngineLoop.RefreshTree(gameObject);
		}

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}

		// A path of child names separated by '/'; inactive children are found too.
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}
