/*
 * Holds one armor piece from the master table and turns its stored names into asset paths under
 * "models/pc/", with checks for optional parts and flag bits.
 */
using UnityEngine;

namespace Briletro
{
	public class AvatarArmorData : IdData
	{
		public string modelName;
		public string textureName;
		public string utilityTextureName;
		public string physicsBoneName;
		public int colorBit;
		public ArmorType armorType;
		public float heightOffset;
		public AvatarArmorFlag flags;
		public int[] subColorIds;

		public void GetFullPath(GenderType gender, out string modelPath, out string texturePath)
		{
			modelPath = "models/pc/" + modelName;
			texturePath = "models/pc/" + textureName;
		}

		public void GetUtilityTexturePath(out string path)
		{
			path = "models/pc/" + utilityTextureName;
		}

		public void GetPhysicsBonePath(GenderType gender, out string path)
		{
			path = "models/pc/" + physicsBoneName + ".bin";
		}

		public bool HasUtilityTexture()
		{
			// An empty name means there is no utility texture; loaders for formats without this
			// field store string.Empty here.
			return (utilityTextureName.Length > 0);
		}

		public bool IsPhysicsBoneEnabled()
		{
			return (physicsBoneName.Length > 0);
		}

		public bool IsHairHelmFit()
		{
			return ((flags & AvatarArmorFlag.HairHelmFit) != 0);
		}

		public bool IsDyeing()
		{
			// Mask 14 is binary 1110, so only bits 1 to 3 count and bit 0 is ignored: colorBit 1
			// gives false, 6 gives true.
			return ((colorBit & 14) != 0);
		}
	}
}
