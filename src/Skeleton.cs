using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A model's bones by name, built from the transforms under its bone group (parents before
	/// children). A name met twice keeps its first bone.
	/// </summary>
	public class Skeleton
	{
		private List<Bone> _bones = new List<Bone>();
		private Dictionary<string, Bone> _boneTable = new Dictionary<string, Bone>();

		public Skeleton(Transform boneGroup)
		{
			for (int i = 0; i < boneGroup.childCount; i++) {
				AddBone(boneGroup.GetChild(i), null);
			}
		}

		private void AddBone(Transform transform, Bone parent)
		{
			Bone bone = new Bone(transform, parent);
			_bones.Add(bone);
			if (!_boneTable.ContainsKey(transform.name)) {
				_boneTable.Add(transform.name, bone);
			}
			for (int i = 0; i < transform.childCount; i++) {
				AddBone(transform.GetChild(i), bone);
			}
		}

		public int GetBoneCount()
		{
			return _bones.Count;
		}

		public Bone GetBone(int index)
		{
			return _bones[index];
		}

		/// <summary>
		/// The bone of this name, or null.
		/// </summary>
		public Bone GetBone(string name)
		{
			Bone bone;
			return _boneTable.TryGetValue(name, out bone) ? bone : null;
		}
	}
}
