namespace Briletro
{
	/// <summary>
	/// Footprints of a character (or of the mount it rides): while enabled, each footstep event
	/// puts a footprint effect at the character's feet.
	/// </summary>
	public class CharacterFootEffect
	{
		public const string EffectName = "effects/field_footprint";

		private Character _character;
		private bool _enabled = true;
		private int _playCount;

		public CharacterFootEffect(Character character)
		{
			_character = character;
		}

		public void SetFootEffectEnabled(bool enabled)
		{
			_enabled = enabled;
		}

		public bool IsFootEffectEnabled()
		{
			return _enabled;
		}

		public int GetPlayCount()
		{
			return _playCount;
		}

		/// <summary>
		/// The footprint is laid where the character stands, and ends on its own.
		/// </summary>
		public void PlayFootEffect()
		{
			if (!_enabled || Character.IsNullOrDestroy(_character)) {
				return;
			}
			_playCount++;
			UnityEngine.Object prefab = UnityEngine.Resources.Load(EffectName);
			if (prefab != null) {
				IEffect effect = EffectManager.CreateEffect(prefab);
				effect.selfTransform.position = _character.Position;
				effect.SetAutoDestroy(true);
				effect.Play();
			}
		}
	}
}
