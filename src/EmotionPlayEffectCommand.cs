using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Puts an effect where the character's bone is at the command's time (offset and turned with
	/// the character), and leaves it there. The effect file is requested when the command is made,
	/// so that it is read by then.
	/// </summary>
	public class EmotionPlayEffectCommand : IEmotionCommand
	{
		protected EmotionPlayer _player;
		protected IResource _resource;
		protected Character _target;
		protected SkillBoneId _boneId;
		protected Vector3 _offset;
		protected Quaternion _rotation;
		protected Vector3 _scale;
		protected int _effectNo;

		public float time { get; private set; }

		public EmotionPlayEffectCommand(EmotionPlayer player, float time, string effectName, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation, Vector3 scale, int effectNo)
		{
			_player = player;
			this.time = time;
			_resource = player.LoadEffect(effectName);
			_target = target;
			_boneId = boneId;
			_offset = offset;
			_rotation = rotation;
			_scale = scale;
			_effectNo = effectNo;
		}

		/// <summary>
		/// The bone's transform, or the character's own when it has no such bone (or no model).
		/// </summary>
		public static Transform GetBoneTransform(Character target, SkillBoneId boneId)
		{
			if (boneId != SkillBoneId.None && target.modelObject != null)
			{
				Transform bone = target.modelObject.GetBone(boneId.ToString());
				if (bone != null)
				{
					return bone;
				}
			}
			return target.selfTransform;
		}

		/// <summary>
		/// Places the effect on the bone: offset and rotation are taken in the character's facing.
		/// </summary>
		public static void Place(IEffect effect, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation)
		{
			Transform bone = GetBoneTransform(target, boneId);
			Quaternion facing = target.Rotation;
			effect.selfTransform.position = bone.position + facing * offset;
			effect.selfTransform.rotation = facing * rotation;
		}

		public virtual void Update()
		{
			if (Character.IsNullOrDestroy(_target))
			{
				return;
			}
			IEffect effect = _player.CreateEffect(_resource, _effectNo);
			Place(effect, _target, _boneId, _offset, _rotation);
			effect.selfTransform.localScale = _scale;
			effect.Play();
		}
	}
}
