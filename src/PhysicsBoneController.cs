using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The physics bones of one part of a model. SetupBones collects, from the model's skeleton,
	/// the chains whose bone names start with the part's prefixes (ModelConstant.PhysicsBoneNames);
	/// Load takes the part's physics settings file (a text asset, one "prefix stiffness force" line
	/// per chain; a missing file loads nothing and returns false). SkeletalUpdate eases each
	/// particle back to its pose by its stiffness.
	/// </summary>
	public class PhysicsBoneController : SkeletalController
	{
		private List<PhysicsBoneParticle> _particles = new List<PhysicsBoneParticle>();
		private string[] _names = new string[0];

		public void SetupBones(Skeleton skeleton, string[] names)
		{
			SetSkeleton(skeleton);
			_names = names;
			_particles.Clear();
			if (skeleton == null) {
				return;
			}
			Dictionary<Bone, int> indices = new Dictionary<Bone, int>();
			for (int i = 0; i < skeleton.GetBoneCount(); i++) {
				Bone bone = skeleton.GetBone(i);
				if (!IsPhysicsBone(bone.GetName())) {
					continue;
				}
				PhysicsBoneParticle particle = new PhysicsBoneParticle();
				particle.bone = bone;
				int parentIndex;
				if (bone.GetParent() != null && indices.TryGetValue(bone.GetParent(), out parentIndex)) {
					particle.parentIndex = parentIndex;
				} else if (bone.GetParent() != null) {
					// A chain's root hangs on a body bone: that bone is kept as its parent
					// particle, so the chain's first swinging bone has a parent to test.
					PhysicsBoneParticle root = new PhysicsBoneParticle();
					root.bone = bone.GetParent();
					indices[root.bone] = _particles.Count;
					_particles.Add(root);
					particle.parentIndex = _particles.Count - 1;
				}
				indices[bone] = _particles.Count;
				_particles.Add(particle);
			}
		}

		private bool IsPhysicsBone(string boneName)
		{
			for (int i = 0; i < _names.Length; i++) {
				if (CharCode.StartsWith(boneName, _names[i])) {
					return true;
				}
			}
			return false;
		}

		public bool Load(UnityEngine.Object res)
		{
			TextAsset textAsset = res as TextAsset;
			if (textAsset == null) {
				return false;
			}
			foreach (string line in textAsset.text.Split('\n')) {
				string[] items = line.Trim().Split(' ');
				if (items.Length < 3) {
					continue;
				}
				float stiffness = float.Parse(items[1], System.Globalization.CultureInfo.InvariantCulture);
				float force = float.Parse(items[2], System.Globalization.CultureInfo.InvariantCulture);
				foreach (PhysicsBoneParticle particle in _particles) {
					if (particle.parentIndex != -1 && CharCode.StartsWith(particle.bone.GetName(), items[0])) {
						particle.stiffnessWeight = stiffness;
						particle.forceRate = force;
					}
				}
			}
			return true;
		}

		public PhysicsBoneParticle[] GetParticles()
		{
			return _particles.ToArray();
		}

		public override void SkeletalUpdate()
		{
			foreach (PhysicsBoneParticle particle in _particles) {
				if (particle.parentIndex == -1) {
					continue;
				}
				Transform transform = particle.bone.GetTransform();
				transform.localRotation = Quaternion.Slerp(transform.localRotation, particle.bone.GetPoseRotation(), particle.stiffnessWeight);
			}
		}
	}
}
