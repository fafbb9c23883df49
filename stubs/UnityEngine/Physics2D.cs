// Stand-in for Unity's 2D physics queries: Collider2D (box), Physics2D.OverlapPoint/Raycast over the enabled colliders
// of active objects, RaycastHit2D, LayerMask with fixed layer names; and a plain 3D Physics.Raycast over box colliders.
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
		internal Vector2 Center { get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		Vector2 Half { get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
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
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static IEnumerable<Collider2D> Colliders(int layerMask) => EngineLoop.objects.ToArray()
			.Where(g => !g.destroyed && g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
			.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

		// Of several colliders at the point, the one nearest the camera (smallest z) is answered.
		public static Collider2D OverlapPoint(Vector2 point) => OverlapPoint(point, DefaultRaycastLayers);
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) =>
			Colliders(layerMask).Where(c => c.Contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

		// A ray starting inside a collider hits it at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var d = direction.normalized;
			var best = Colliders(layerMask).Select(c => (c, t: c.Enter(origin, d))).Where(x => x.t >= 0 && x.t <= distance)
				.OrderBy(x => x.t).ThenBy(x => x.c.transform.position.z).FirstOrDefault();
			if (best.c == null) return default;
			return new RaycastHit2D { collider = best.c, point = origin + d * best.t, distance = best.t };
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

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
		// The nearest enabled BoxCollider of an active object along the ray (boxes are axis-aligned in world space).
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = float.PositiveInfinity;
			foreach (var g in EngineLoop.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				foreach (var b in g.components.OfType<BoxCollider>())
				{
					if (!b.enabled) continue;
					var s = b.transform.lossyScale;
					var c = b.transform.position + Vector3.Scale(b.center, s);
					var h = new Vector3(Math.Abs(b.size.x * s.x), Math.Abs(b.size.y * s.y), Math.Abs(b.size.z * s.z)) / 2;
					float t = Enter(ray, c - h, c + h);
					if (t >= 0 && t <= maxDistance && t < best) { best = t; hit = new RaycastHit { collider = b, point = ray.GetPoint(t), distance = t }; }
				}
			}
			return hit.collider != null;
		}
		static float Enter(Ray r, Vector3 lo, Vector3 hi)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z }, l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < l[i] || o[i] > h[i]) return -1f; continue; }
				float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : -1f;
		}
	}
}
