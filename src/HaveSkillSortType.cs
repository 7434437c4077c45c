/*
 * The value is saved, so each sort keeps its fixed number; ascending and descending alternate.
 */
namespace Briletro
{
	/// <summary>
	/// 所持スキル一覧の並び順 (saved in SaveData)
	/// </summary>
	public enum HaveSkillSortType
	{
		ObtainedTimeAsc = 0,
		ObtainedTimeDesc = 1,
		IdAsc = 2,
		IdDesc = 3,
		RareRankAsc = 4,
		RareRankDesc = 5,
		LevelAsc = 6,
		LevelDesc = 7,
		AttackAsc = 8,
		AttackDesc = 9,
		CostAsc = 10,
		CostDesc = 11,
	}
}
