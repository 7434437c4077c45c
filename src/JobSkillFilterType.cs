/*
 * Skill filters numbered 0–4, with None at -1 and Max at 5 as the count.
 */
namespace Briletro
{
	public enum JobSkillFilterType
	{
		None = -1,
		All = 0,
		Character = 1,
		Job = 2,
		Active = 3,
		Passive = 4,
		Max = 5
	}
}
