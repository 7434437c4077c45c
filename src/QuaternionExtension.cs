using UnityEngine;

namespace MathUtil
{
	/// <summary>
	/// Quaternion helpers of the game's math library.
	/// </summary>
	public static class QuaternionExtension
	{
		/// <summary>
		/// The conjugate (-x, -y, -z, w): for a unit quaternion, the inverse rotation.
		/// </summary>
		public static Quaternion Conjugate(this Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}
	}
}
