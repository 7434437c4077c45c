namespace Briletro
{
	/// <summary>
	/// スキルマスタの1件
	/// </summary>
	public class SkillData : IdData
	{
		/// <summary>
		/// スキルの種類 (JOB_SKILL_PASSIVE rows come from the job skill passive master)
		/// </summary>
		public enum SkillDataType
		{
			SKILL,
			CARD,
			JOB_SKILL_PASSIVE,
		}

		public SkillDataType type;
		public int jobId;
		public string name;
		public string explanation;
		public int rareRank;
		public int weaponLimit;
		public int jobLimit;
		public int levelupId;
		public int castMsTime;
		public int readyMsTime;
		public int cooldownMsTime;
		public int activeEffect;
		public int[] matchComboTrigger;
		public int matchComboDerive;
		public int passiveBuffId;

		/// <summary>
		/// 最大スキルレベル: the highest level in the skill's level-up table, 1 when it has none.
		/// </summary>
		public int GetLevelMax(MasterSkillLevelUpData masterSkillLevelUpData)
		{
			int max = 1;
			System.Collections.Generic.List<SkillLevelUpData> list = masterSkillLevelUpData.GetById(this.levelupId);
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].level > max)
					{
						max = list[i].level;
					}
				}
			}
			return max;
		}

		//! 属性 (スキル詳細). スキルマスタの表にはまだ無く, 既定値のまま.
		public ElementalType elementalType;
		//! 対象範囲 (スキル詳細). スキルマスタの表にはまだ無く, 既定値のまま.
		public SelectType selectType;
		//! 攻撃力 (レベル1). スキルマスタの表にはまだ無く, 既定値のまま.
		public int attackValue;

		//! 詠唱時間 (秒)
		public float GetCastTime()
		{
			return castMsTime / 1000.0f;
		}

		//! 発動までの時間 (秒)
		public float GetEffectTime()
		{
			return readyMsTime / 1000.0f;
		}

		// ---- status helper: the status detail window's passive tab ----

		//! パッシブを持つか: the skill's passive buff has effects in the ability effect master (Have: while learned).
		public bool IsHaveEffectPassiveType(EffectPassiveType type, MasterAbilityEffectData masterAbilityEffectData)
		{
			return passiveBuffId != 0 && masterAbilityEffectData.GetById(passiveBuffId) != null;
		}
	}
}
