/*
 * Holds the effects placed on armor bones; each element names an effect and a bone slot, and the
 * record writes its effect paths into a caller's array.
 */
using UnityEngine;

namespace Briletro
{
	public class AvatarArmorEffectElemData
	{
		public string effectName;
		public EquipmentBoneType boneType;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale;

		public string GetBoneName()
		{
			return GameConstant.EquipmentAreaBoneNames[(int)boneType];
		}
	}

	public class AvatarArmorEffectData : IdData
	{
		public AvatarArmorEffectElemData[] elems;

		public void GetAvatarEffectPaths(string[] paths, int offset)
		{
			for (int i = 0; i < elems.Length; i++) {
				// The caller's array needs at least offset + elems.Length slots; element i lands
				// at index i + offset.
				paths[i + offset] = "effects/" + elems[i].effectName;
			}
		}
	}
}
