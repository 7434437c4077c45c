using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Helpers of the skill scripts' effects.
	/// </summary>
	public static class SkillScriptUtil
	{
		/// <summary>
		/// Puts an effect on its parent: turned by the parent's rotation then rotation, and placed at
		/// position in that turned frame from the parent. Without a parent the effect stays.
		/// </summary>
		public static void FollowEffect(Transform effect, Transform parent, Vector3 position, Quaternion rotation)
		{
			if (effect == null || parent == null)
			{
				return;
			}
			Quaternion worldRotation = parent.rotation * rotation;
			effect.rotation = worldRotation;
			effect.position = parent.position + worldRotation * position;
		}
	}
}
