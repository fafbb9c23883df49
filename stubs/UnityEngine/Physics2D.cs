// Stand-in for Unity's 2D physics queries: Collider2D (box), Physics2D.OverlapPoint/Raycast over the enabled colliders
// of active objects, RaycastHit2D, LayerMask with fixed layer names; and the 3D Physics.Raycast, which finds no 3D collider here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		internal virtual bool Contains(Vector2 p) => false;
		// Distance along the ray to where it enters the collider, or -1.
		internal virtual float Enter(Vector2 o, Vector2 d) => -1f;
		internal Vector2 Center => (Vector2)transform.position + offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		Vector2 Half => new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2);
		internal override bool Contains(Vector2 p) { var c = Center; var h = Half; return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y; }
		internal override float Enter(Vector2 o, Vector2 d)
		{
			var c = Center; var h = Half;
			float tmin = 0f, tmax = float.PositiveInfinity;
			for (int i = 0; i < 2; i++)
			{
				float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? c.x - h.x : c.y - h.y), hi = (i == 0 ? c.x + h.x : c.y + h.y);
				if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return -1f; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : -1f;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics2D
	{
		// Every layer but Ignore Raycast (2).
		static IEnumerable<Collider2D> Colliders() => EngineLoop.objects.ToArray()
			.Where(g => !g.destroyed && g.activeInHierarchy && g.layer != 2)
			.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

		// Of several colliders at the point, the one nearest the camera (smallest z) is answered.
		public static Collider2D OverlapPoint(Vector2 point) =>
			Colliders().Where(c => c.Contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

		// A ray starting inside a collider hits it at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var d = direction.normalized;
			var best = Colliders().Select(c => (c, t: c.Enter(origin, d))).Where(x => x.t >= 0 && x.t <= distance)
				.OrderBy(x => x.t).ThenBy(x => x.c.transform.position.z).FirstOrDefault();
			return new RaycastHit2D { collider = best.c };
		}
	}

	public struct LayerMask
	{
		public int value { get; set; }
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
		public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);
	}

	// Nothing here has a 3D collider (the scenes use 2D ones), so a camera's ray carries nothing and hits nothing.
	public struct Ray { }

	public struct RaycastHit
	{
		public Transform transform => null;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			return false;
		}
	}
}
