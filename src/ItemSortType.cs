/*
 * Sort keys in Asc/Desc pairs, with even values ascending and odd values descending, so value ^ 1
 * flips the direction: LevelAsc 8 becomes LevelDesc 9. Max, 20, counts all keys.
 */
namespace Briletro
{
	public enum ItemSortType
	{
		DefaultAsc = 0,
		DefaultDesc = 1,
		ObtainedTimeAsc = 2,
		ObtainedTimeDesc = 3,
		RareRankAsc = 4,
		RareRankDesc = 5,
		LimitBreakAsc = 6,
		LimitBreakDesc = 7,
		LevelAsc = 8,
		LevelDesc = 9,
		TotalPowerAsc = 10,
		TotalPowerDesc = 11,
		PhysicalAttackAsc = 12,
		PhysicalAttackDesc = 13,
		MagicAttackAsc = 14,
		MagicAttackDesc = 15,
		PhysicalDefenseAsc = 16,
		PhysicalDefenseDesc = 17,
		MagicDefenseAsc = 18,
		MagicDefenseDesc = 19,
		Max = 20
	}
}
