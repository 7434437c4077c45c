using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Like EmotionPlayEffectCommand, but the effect follows the character's bone until it ends
	/// (a follower moved in each late update, handed to the player).
	/// </summary>
	public class EmotionPlayEffectTraceCommand : EmotionPlayEffectCommand
	{
		public EmotionPlayEffectTraceCommand(EmotionPlayer player, float time, string effectName, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation, Vector3 scale, int effectNo)
			: base(player, time, effectName, target, boneId, offset, rotation, scale, effectNo)
		{
		}

		public override void Update()
		{
			if (Character.IsNullOrDestroy(_target))
			{
				return;
			}
			IEffect effect = _player.CreateEffect(_resource, _effectNo);
			Place(effect, _target, _boneId, _offset, _rotation);
			effect.selfTransform.localScale = _scale;
			effect.Play();
			_player.AddCharacterTraceForEffect(new Follower(effect, _target, _boneId, _offset, _rotation), effect, _effectNo);
		}

		/// <summary>
		/// Keeps the effect on the bone each late update while both are there.
		/// </summary>
		private class Follower : IBehaviourLateUpdateable
		{
			private IEffect _effect;
			private Character _target;
			private SkillBoneId _boneId;
			private Vector3 _offset;
			private Quaternion _rotation;

			public Follower(IEffect effect, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation)
			{
				_effect = effect;
				_target = target;
				_boneId = boneId;
				_offset = offset;
				_rotation = rotation;
			}

			public void BehaviourLateUpdate()
			{
				if ((Object)_effect == null || Character.IsNullOrDestroy(_target))
				{
					return;
				}
				Place(_effect, _target, _boneId, _offset, _rotation);
			}
		}
	}
}
