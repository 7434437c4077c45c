/*
 * Holds per-record bone placement for equipment, with separate offset, rotation and scale for each
 * gender.
 */
using UnityEngine;

namespace Briletro
{
	public class AvatarEquipData : IdData
	{
		public EquipmentBoneType equipmentBoneType;
		public string boneName;
		public Vector3[] offsets;
		public Vector3[] rotations;
		public Vector3[] scales;

		public Vector3 GetOffset(GenderType gender)
		{
			// Index 0 is Male and index 1 is every other gender; both loaders allocate exactly two
			// entries.
			if (gender == GenderType.Male) {
				return offsets[0];
			}
			return offsets[1];
		}

		public Vector3 GetRotation(GenderType gender)
		{
			if (gender == GenderType.Male) {
				return rotations[0];
			}
			return rotations[1];
		}

		public Vector3 GetScale(GenderType gender)
		{
			if (gender == GenderType.Male) {
				return scales[0];
			}
			return scales[1];
		}
	}
}
