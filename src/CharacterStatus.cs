using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// キャラクターのステータス: growth, jobs, and what is equipped (main, sub and avatar).
	/// </summary>
	public class CharacterStatus
	{
		//! 装備部位の数
		public const int EquipMax = (int)EquipsIndex.Accessory3 + 1;

		public CharacterGrowth growth = new CharacterGrowth();
		public CharacterJob jobData = new CharacterJob();
		public EquipData equipData = new EquipData(EquipMax);
		public EquipData subEquipData = new EquipData(EquipMax);
		public EquipData avatarData = new EquipData(EquipMax);

		//! 習得スキルとスキルデッキ (スキルメニュー).
		public StatusSkill statusSkill = new StatusSkill();

		//! @name ステータスメニュー (status)
		//@{
		//! 計算済みのステータス (CalculateParameterAll).
		public CharacterStatusParameter parameter = new CharacterStatusParameter();
		//! 二刀流のパッシブを持つか (サーバーのステータスが決める).
		public bool dualWeaponPassive;

		//! 装備ごとのアビリティ効果 (main and sub equipment, one list per equipped item): the
		//! effects of the item's job weapon abilities; CalculateParameterAll fills them.
		public List<List<AbilityEffectData>> equipAbilityIds = new List<List<AbilityEffectData>>();
		public List<List<AbilityEffectData>> subEquipAbilityIds = new List<List<AbilityEffectData>>();

		public bool HasDualWeaponPassive()
		{
			return dualWeaponPassive;
		}

		/// <summary>
		/// ステータスの計算 into parameter: the base values of the job at its level from the job
		/// status master (the items' own values have no master table yet).
		/// </summary>
		public void CalculateParameterAll(MasterDatas masterDatas, SaveData saveData, ItemBag bag)
		{
			parameter.Calculate(this, masterDatas, bag);
			CollectAbilities(equipData, bag, masterDatas, equipAbilityIds);
			CollectAbilities(subEquipData, bag, masterDatas, subEquipAbilityIds);
		}

		private static void CollectAbilities(EquipData equipData, ItemBag bag, MasterDatas masterDatas, List<List<AbilityEffectData>> result)
		{
			result.Clear();
			if (bag == null)
			{
				return;
			}
			for (int i = 0; i < equipData.itemUniqueIds.Length; i++)
			{
				UniqueItemData item = equipData.GetItemUniqueData((EquipsIndex)i, bag);
				if (item == null || item.jobWeaponAbilities == null)
				{
					continue;
				}
				List<AbilityEffectData> effects = new List<AbilityEffectData>();
				foreach (JobWeaponAbilityParameter ability in item.jobWeaponAbilities)
				{
					List<AbilityEffectData> list = masterDatas.masterAbilityEffectData.GetById(ability.abilityEffectId);
					if (list != null)
					{
						effects.AddRange(list);
					}
				}
				result.Add(effects);
			}
		}

		/// <summary>
		/// ジョブのパッシブが今のジョブで有効か: a skill bound to no job works for every job; one
		/// limited to a job family only while the current job belongs to it.
		/// </summary>
		public bool CheckJobPassive(SkillData skill)
		{
			if (skill.jobLimit == 0)
			{
				return true;
			}
			return GlobalData.masterDatas.masterJobFamilyRelationData.CheckUsableJob(skill.jobLimit, growth.jobId);
		}
		//@}
	}
}
