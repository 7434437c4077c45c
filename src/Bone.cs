using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// One bone of a model's skeleton: its transform, its parent bone, its rest (pose) position,
	/// and how animation translation is retargeted onto it.
	/// </summary>
	public class Bone
	{
		[System.Flags]
		public enum Flag
		{
			None = 0,
			//! 親のスケールを打ち消す (segment scale compensate)
			SegmentScaleCompensate = 1 << 0,
			//! 移動のリターゲット: アニメーションのまま / スケルトンのポーズ基準 / ポーズ比でスケール
			TranslationRetargetAnimation = 1 << 1,
			TranslationRetargetSkeleton = 1 << 2,
			TranslationRetargetAnimationScale = 1 << 3,
		}

		private Transform _transform;
		private Bone _parent;
		private Vector3 _posePosition;
		private Quaternion _poseRotation;
		private Flag _translationRetargetMode = Flag.TranslationRetargetAnimation;
		private Bone _retargetSourceBone;

		public Bone(Transform transform, Bone parent)
		{
			_transform = transform;
			_parent = parent;
			_posePosition = transform.localPosition;
			_poseRotation = transform.localRotation;
			_retargetSourceBone = this;
		}

		public string GetName()
		{
			return _transform.name;
		}

		public Transform GetTransform()
		{
			return _transform;
		}

		public Bone GetParent()
		{
			return _parent;
		}

		public Vector3 GetPosePosition()
		{
			return _posePosition;
		}

		public Quaternion GetPoseRotation()
		{
			return _poseRotation;
		}

		public Flag GetTranslationRetargetMode()
		{
			return _translationRetargetMode;
		}

		public Bone GetRetargetSourceBone()
		{
			return _retargetSourceBone;
		}

		/// <summary>
		/// Retargets this bone's translation against a source skeleton's bone.
		/// </summary>
		public void SetTranslationRetarget(Flag mode, Bone sourceBone)
		{
			_translationRetargetMode = mode;
			_retargetSourceBone = sourceBone ?? this;
		}
	}
}
