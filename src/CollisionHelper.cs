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
	}
}
