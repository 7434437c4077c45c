using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The one-shot emotion effects that no player owns (effect number 0): they cannot be broken
	/// off, so every CheckInterval seconds the finished ones are looked for and destroyed, with
	/// the followers that kept them on a bone. Destroy drops all of them at once.
	/// </summary>
	public class EmotionAutoDestroyEffectList
	{
		//! 検索の間隔(秒)
		public const float CheckInterval = 1.0f;

		private List<IEffect> _effects = new List<IEffect>();
		private List<KeyValuePair<IBehaviourLateUpdateable, IEffect>> _traces = new List<KeyValuePair<IBehaviourLateUpdateable, IEffect>>();
		private float _elapsed;

		public void AddAutoDestroyEffect(IEffect effect)
		{
			_effects.Add(effect);
		}

		/// <summary>
		/// The follower runs in the late update until its effect is finished.
		/// </summary>
		public void AddCharacterTrace(IBehaviourLateUpdateable blu, IEffect effect)
		{
			GameMain.Instance.AddBehaviourLateUpdateable(blu);
			_traces.Add(new KeyValuePair<IBehaviourLateUpdateable, IEffect>(blu, effect));
		}

		public void Update()
		{
			_elapsed += Time.deltaTime;
			if (_elapsed < CheckInterval)
			{
				return;
			}
			_elapsed = 0f;
			for (int i = _traces.Count - 1; i >= 0; --i)
			{
				IEffect effect = _traces[i].Value;
				if ((Object)effect == null || effect.IsFinished())
				{
					GameMain.Instance.RemoveBehaviourLateUpdateable(_traces[i].Key);
					_traces.RemoveAt(i);
				}
			}
			for (int i = _effects.Count - 1; i >= 0; --i)
			{
				IEffect effect = _effects[i];
				if ((Object)effect == null || effect.IsFinished())
				{
					EffectManager.DestroyEffect(effect);
					_effects.RemoveAt(i);
				}
			}
		}

		public void Destroy()
		{
			for (int i = _traces.Count - 1; i >= 0; --i)
			{
				GameMain.Instance.RemoveBehaviourLateUpdateable(_traces[i].Key);
			}
			_traces.Clear();
			for (int i = _effects.Count - 1; i >= 0; --i)
			{
				if ((Object)_effects[i] != null)
				{
					EffectManager.DestroyEffect(_effects[i]);
				}
			}
			_effects.Clear();
			_elapsed = 0f;
		}
	}
}
