using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Bone scale tables for a human's age, weight and height sliders: boneNameTable names the
	/// bones, and every scale table holds one scale per name, in the same order.
	/// </summary>
	public class HumanBoneCustomData
	{
		public string[] boneNameTable = new string[0];
		public Vector3[] adultScales = new Vector3[0];
		public Vector3[] youngScales = new Vector3[0];
		public Vector3[] middleFatScales = new Vector3[0];
		public Vector3[] middleThinScales = new Vector3[0];
		public Vector3[] middleTallScales = new Vector3[0];
		public Vector3[] middleSmallScales = new Vector3[0];
		public Vector3[] adultFatScales = new Vector3[0];
		public Vector3[] adultThinScales = new Vector3[0];
		public Vector3[] adultTallScales = new Vector3[0];
		public Vector3[] adultSmallScales = new Vector3[0];
		public Vector3[] youngFatScales = new Vector3[0];
		public Vector3[] youngThinScales = new Vector3[0];
		public Vector3[] youngTallScales = new Vector3[0];
		public Vector3[] youngSmallScales = new Vector3[0];
	}
}
