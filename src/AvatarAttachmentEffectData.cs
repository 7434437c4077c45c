/*
 * Has the same shape as the armor effect data, but bones are attachment locators that GetBoneName
 * maps to fixed names instead of a table lookup.
 */
using UnityEngine;

namespace Briletro
{
	public class AvatarAttachmentEffectElemData
	{
		public string effectName;
		public AvatarAttachmentEffectBoneType boneType;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;

		public string GetBoneName()
		{
			switch (boneType)
			{
			case AvatarAttachmentEffectBoneType.GripLocator:
				return "GripLocator";
			case AvatarAttachmentEffectBoneType.EffectLocator:
				return "EffectLocator";
			}
			// Any bone type other than the two locators gives an empty bone name.
			return string.Empty;
		}
	}

	public class AvatarAttachmentEffectData : IdData
	{
		public AvatarAttachmentEffectElemData[] elems;

		public void GetAvatarEffectPaths(string[] paths, int offset)
		{
			for (int i = 0; i < elems.Length; i++) {
				paths[i + offset] = "effects/" + elems[i].effectName;
			}
		}
	}
}
