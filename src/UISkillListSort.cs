/*
 * Pairs of comparisons over skill cards. Each Desc form swaps the operands of its Asc form, and
 * every one subtracts two ints so that the sign gives the order.
 */
namespace Briletro
{
	/// <summary>
	/// Orders of the owned skill list (HaveSkillSortType), as Comparison for LegacyUIListBase.SortData.
	/// </summary>
	public class UISkillListSort
	{
		public static int CompareByIdAsc(UISkillListData lhs, UISkillListData rhs)
		{
			// Both cards need masterData. Id 5 against id 8 gives -3, so 5 comes first.
			return lhs.masterData.id - rhs.masterData.id;
		}

		public static int CompareByIdDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.masterData.id - lhs.masterData.id;
		}

		//! 習得順: cardIndex は所持スキルの並び (習得した順) での番号.
		public static int CompareByObtainedTimeAsc(UISkillListData lhs, UISkillListData rhs)
		{
			// cardIndex keeps the order from before sorting, so ascending restores it.
			return lhs.cardIndex - rhs.cardIndex;
		}

		public static int CompareByObtainedTimeDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.cardIndex - lhs.cardIndex;
		}

		public static int CompareByRareRankAsc(UISkillListData lhs, UISkillListData rhs)
		{
			return lhs.masterData.rareRank - rhs.masterData.rareRank;
		}

		public static int CompareByRareRankDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.masterData.rareRank - lhs.masterData.rareRank;
		}

		public static int CompareByLevelAsc(UISkillListData lhs, UISkillListData rhs)
		{
			// Reads uniqueData, so every card sorted by level needs an owned skill.
			return lhs.uniqueData.level - rhs.uniqueData.level;
		}

		public static int CompareByLevelDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.uniqueData.level - lhs.uniqueData.level;
		}

		public static int CompareByAttackAsc(UISkillListData lhs, UISkillListData rhs)
		{
			// attack and cost are the shown values stored on the card, not values read from
			// masterData.
			return lhs.attack - rhs.attack;
		}

		public static int CompareByAttackDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.attack - lhs.attack;
		}

		public static int CompareByCostAsc(UISkillListData lhs, UISkillListData rhs)
		{
			return lhs.cost - rhs.cost;
		}

		public static int CompareByCostDesc(UISkillListData lhs, UISkillListData rhs)
		{
			return rhs.cost - lhs.cost;
		}
	}
}
