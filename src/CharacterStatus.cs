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
	}
}
