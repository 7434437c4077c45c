using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The arrow that shows an attacker's target in battle: an effect placed between the two and
	/// turned from the attacker to the target each frame, until End or either is gone.
	/// </summary>
	public class TargetArrow
	{
		public Character attacker;
		public Character target;

		IEffect _effect;
		bool _using;

		public void Create(Character attacker, Character target, BattleEffectManager effectManager)
		{
			this.attacker = attacker;
			this.target = target;
			if (_effect == null)
			{
				_effect = effectManager.CreateTargetArrow();
			}
			_effect.gameObject.SetActive(true);
			_using = true;
			Place();
		}

		public bool IsUsing()
		{
			return _using;
		}

		public void Update(float deltaTime)
		{
			if (Character.IsNullOrDestroy(attacker) || Character.IsNullOrDestroy(target))
			{
				End();
				return;
			}
			Place();
		}

		/// <summary>
		/// Hides the arrow and frees it for the next Create.
		/// </summary>
		public void End()
		{
			_using = false;
			if (_effect != null)
			{
				_effect.gameObject.SetActive(false);
			}
		}

		public void SetActive(bool b)
		{
			if (_effect != null && _using)
			{
				_effect.gameObject.SetActive(b);
			}
		}

		public void Destroy()
		{
			End();
			EffectManager.DestroyEffect(_effect);
			_effect = null;
		}

		void Place()
		{
			Vector3 from = attacker.Position;
			Vector3 diff = target.Position - from;
			_effect.transform.position = from + diff * 0.5f;
			diff.y = 0f;
			if (diff.sqrMagnitude > 1e-6f)
			{
				_effect.transform.rotation = Quaternion.LookRotation(diff);
			}
		}
	}
}
