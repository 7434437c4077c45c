namespace Briletro
{
	/// <summary>
	/// 特技の絞り込み (the type of a passive filter's SortFilterTypeData): the character's own
	/// skills, the jobs' skills, the equipment's abilities. Numbered after the job ranks (1-5),
	/// which share the status menu's filter popup (LegacyUISortFilterStatus).
	/// </summary>
	public enum PassiveSkillFilterType
	{
		Character = 10,
		Job = 11,
		Ability = 12,
	}
}
