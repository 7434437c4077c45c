using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The effects of a battle: the target arrow from its prefab (a blank effect without one).
	/// </summary>
	public class BattleEffectManager
	{
		//! ターゲットアローのプレハブ
		public Object targetArrowPrefab;

		public IEffect CreateTargetArrow()
		{
			return EffectManager.CreateEffect(targetArrowPrefab);
		}
	}
}
