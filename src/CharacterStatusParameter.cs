namespace Briletro
{
	/// <summary>
	/// 計算済みのステータス (CharacterStatus.parameter): experience of the current job level, the
	/// values with equipment (equipParam) and the battle limits. Calculate fills it from the job
	/// status master.
	/// </summary>
	public class CharacterStatusParameter
	{
		public int exp;
		public int nextExp;
		public CharacterStatusEquipParameter equipParam = new CharacterStatusEquipParameter();
		public int damageLimit;
		public int attackCountLimit;

		/// <summary>
		/// 総合力: the sum of the five base values and the elemental attack and defense.
		/// </summary>
		public int GetTotalPower()
		{
			return equipParam.maxHitPoint + equipParam.attack + equipParam.defense + equipParam.magicAttack + equipParam.magicDefense
				+ equipParam.attackElemental.GetTotalPower() + equipParam.defenseElemental.GetTotalPower();
		}

		/// <summary>
		/// The job's row for the character's base level (the highest row not above it); a job or
		/// level the master does not hold leaves every value 0.
		/// </summary>
		public void Calculate(CharacterStatus status, MasterDatas masterDatas, ItemBag bag)
		{
			equipParam = new CharacterStatusEquipParameter();
			exp = status.growth.baseExp;
			nextExp = 0;

			JobStatusData jobStatus = masterDatas.masterJobStatusData.GetById(status.growth.jobId);
			if (jobStatus == null || jobStatus.levels == null)
			{
				return;
			}
			JobStatusLevelData levelData = null;
			foreach (JobStatusLevelData data in jobStatus.levels)
			{
				if (data.level <= status.growth.baseLevel && (levelData == null || data.level > levelData.level))
				{
					levelData = data;
				}
			}
			if (levelData == null)
			{
				return;
			}
			nextExp = levelData.nextExp;
			CharacterStatusBaseParameter baseParameter = levelData.baseParameter;
			equipParam.maxHitPoint = baseParameter.maxHitPoint;
			equipParam.attack = baseParameter.attack;
			equipParam.defense = baseParameter.defense;
			equipParam.magicAttack = baseParameter.magicAttack;
			equipParam.magicDefense = baseParameter.magicDefense;
		}

		//! 変更前の値を控える (差分表示).
		public CharacterStatusParameter Clone()
		{
			CharacterStatusParameter copy = (CharacterStatusParameter)MemberwiseClone();
			copy.equipParam = new CharacterStatusEquipParameter();
			copy.equipParam.maxHitPoint = equipParam.maxHitPoint;
			copy.equipParam.attack = equipParam.attack;
			copy.equipParam.magicAttack = equipParam.magicAttack;
			copy.equipParam.defense = equipParam.defense;
			copy.equipParam.magicDefense = equipParam.magicDefense;
			copy.equipParam.attackElemental = equipParam.attackElemental;
			copy.equipParam.defenseElemental = equipParam.defenseElemental;
			return copy;
		}
	}
}
