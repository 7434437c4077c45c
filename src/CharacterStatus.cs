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
