/*
 * Unity component whose per-frame Update passes Time.deltaTime to the linked animation object, and
 * does nothing until that link is set.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// LegacyUIAnimationObjectの根に付いて, 毎フレーム動きを進める.
	/// </summary>
	public class LegacyUIAnimationUpdater : MonoBehaviour
	{
		public LegacyUIAnimationObject animationObject;

		private void Update()
		{
			if (animationObject != null) {
				animationObject.UpdateAnimation(Time.deltaTime);
			}
		}
	}
}
