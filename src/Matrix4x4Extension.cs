using UnityEngine;

namespace MathUtil
{
	/// <summary>
	/// Matrix helpers of the game's math library, by reference to spare copies.
	/// </summary>
	public static class Matrix4x4Extension
	{
		/// <summary>
		/// The rotation matrix of a unit quaternion.
		/// </summary>
		public static void CreateFromQuaternion(ref Quaternion q, out Matrix4x4 result)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			result = Matrix4x4.identity;
			result.m00 = 1f - 2f * (y * y + z * z);
			result.m01 = 2f * (x * y - z * w);
			result.m02 = 2f * (x * z + y * w);
			result.m10 = 2f * (x * y + z * w);
			result.m11 = 1f - 2f * (x * x + z * z);
			result.m12 = 2f * (y * z - x * w);
			result.m20 = 2f * (x * z - y * w);
			result.m21 = 2f * (y * z + x * w);
			result.m22 = 1f - 2f * (x * x + y * y);
		}

		/// <summary>
		/// result = a * b.
		/// </summary>
		public static void Multiply(ref Matrix4x4 a, ref Matrix4x4 b, out Matrix4x4 result)
		{
			result = a * b;
		}

		/// <summary>
		/// The length of each of the first three rows: the scale of a matrix scale * rotation; the
		/// signs of the scale are lost.
		/// </summary>
		public static void GetScale(ref Matrix4x4 m, out Vector3 scale)
		{
			scale = new Vector3(
				Mathf.Sqrt(m.m00 * m.m00 + m.m01 * m.m01 + m.m02 * m.m02),
				Mathf.Sqrt(m.m10 * m.m10 + m.m11 * m.m11 + m.m12 * m.m12),
				Mathf.Sqrt(m.m20 * m.m20 + m.m21 * m.m21 + m.m22 * m.m22));
		}
	}
}
