// Stand-in of the Unity engine, written from the callers in src/: colliders and Physics queries. There is no
// physics world: queries test the enabled colliders' bounds (box and sphere) and find no hit otherwise.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct LayerMask
	{
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public partial class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
	}

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public partial struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public int triangleIndex => -1;
		public Collider collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		static IEnumerable<Collider> Colliders(int layerMask)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				var c = (Collider)o;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
			}
		}

		static Vector3 Closest(Bounds b, Vector3 p) => Vector3.Min(Vector3.Max(p, b.min), b.max);

		/// <summary>True if a capsule from start to end with the radius touches a collider's bounds on the layers.</summary>
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius) => CheckCapsule(start, end, radius, DefaultRaycastLayers);
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
		{
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				for (int i = 0; i <= 8; i++)
				{
					Vector3 p = Vector3.Lerp(start, end, i / 8f);
					if ((Closest(b, p) - p).sqrMagnitude <= radius * radius) return true;
				}
			}
			return false;
		}

		public static bool CheckSphere(Vector3 position, float radius) => CheckSphere(position, radius, DefaultRaycastLayers);
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) => CheckCapsule(position, position, radius, layerMask);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		/// <summary>The nearest collider box the ray enters within maxDistance (slab test on the bounds).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				Bounds b = c.bounds;
				float tmin = 0f, tmax = best;
				int axisHit = -1;
				bool miss = false;
				for (int a = 0; a < 3; a++)
				{
					if (Math.Abs(d[a]) < 1e-8f) { if (origin[a] < b.min[a] || origin[a] > b.max[a]) { miss = true; break; } continue; }
					float t1 = (b.min[a] - origin[a]) / d[a], t2 = (b.max[a] - origin[a]) / d[a];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin) { tmin = t1; axisHit = a; }
					if (t2 < tmax) tmax = t2;
					if (tmin > tmax) { miss = true; break; }
				}
				if (miss || tmin > best) continue;
				Vector3 n = Vector3.zero;
				if (axisHit >= 0) n[axisHit] = d[axisHit] > 0f ? -1f : 1f;
				best = tmin;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = c };
			}
			return found;
		}
	}
}
