/*
 * Level sort order: None -1, LvAsc 0, LvDesc 1; Max is 2.
 */
namespace Briletro
{
	public enum JobSkillSortType
	{
		None = -1,
		LvAsc = 0,
		LvDesc = 1,
		Max = 2
	}
}
