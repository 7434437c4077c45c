using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Geometric hit tests of the field.
	/// </summary>
	public static class CollisionHelper
	{
		/// <summary>
		/// True when point lies inside the cone with its apex at apex, its axis along direction (the
		/// axis length is the cone's height) and the full opening angle angle in degrees.
		/// </summary>
		public static bool IntersectConePoint(ref Vector3 apex, ref Vector3 direction, float angle, ref Vector3 point)
		{
			float height = direction.magnitude;
			if (height <= 0f)
			{
				return false;
			}
			Vector3 delta = point - apex;
			float along = Vector3.Dot(delta, direction) / height;
			if (along < 0f || along > height)
			{
				return false;
			}
			float distance = delta.magnitude;
			if (distance <= 0f)
			{
				return true;
			}
			return along / distance >= Mathf.Cos(angle * 0.5f * Mathf.Deg2Rad);
		}
	
		/// <summary>
		/// True when the ray from origin along direction passes through the triangle v0 v1 v2
		/// (either side) at or in front of the origin; u and v are the barycentric place of the
		/// hit and distance its distance along direction (in units of its length).
		/// </summary>
		public static bool IntersectRayTriangle(ref Vector3 origin, ref Vector3 direction, ref Vector3 v0, ref Vector3 v1, ref Vector3 v2, out float u, out float v, out float distance)
		{
			u = 0f;
			v = 0f;
			distance = 0f;
			Vector3 edge1 = v1 - v0;
			Vector3 edge2 = v2 - v0;
			Vector3 p = Vector3.Cross(direction, edge2);
			float det = Vector3.Dot(edge1, p);
			if (Mathf.Abs(det) < 1e-8f)
			{
				return false;
			}
			float invDet = 1f / det;
			Vector3 t = origin - v0;
			u = Vector3.Dot(t, p) * invDet;
			if (u < 0f || u > 1f)
			{
				return false;
			}
			Vector3 q = Vector3.Cross(t, edge1);
			v = Vector3.Dot(direction, q) * invDet;
			if (v < 0f || u + v > 1f)
			{
				return false;
			}
			distance = Vector3.Dot(edge2, q) * invDet;
			return distance >= 0f;
		}
	}
}
