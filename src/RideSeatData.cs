using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A seat on a mount: the mount bone the rider follows, the rider's offset and rotation
	/// there (two entries: index 0 for male, 1 for every other gender), what the offset is
	/// measured from, and the rider's blend tree while seated.
	/// </summary>
	public class RideSeatData
	{
		public string boneName = "Hips";
		public Vector3[] offsets = new Vector3[] { Vector3.zero, Vector3.zero };
		public Vector3[] rotations = new Vector3[] { Vector3.zero, Vector3.zero };
		public RideSeatControlPoint controlPoint = RideSeatControlPoint.Hips;
		public int animBlendTreeId;

		public string GetBoneName()
		{
			return boneName;
		}

		public Vector3 GetOffset(GenderType gender)
		{
			return offsets[gender == GenderType.Male ? 0 : 1];
		}

		public Vector3 GetRotation(GenderType gender)
		{
			return rotations[gender == GenderType.Male ? 0 : 1];
		}
	}
}
