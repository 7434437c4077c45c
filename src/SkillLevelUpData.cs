/*
 * One skill level-up step; SkillData.GetLevelMax takes the highest level among these.
 */
namespace Briletro
{
	/// <summary>
	/// スキルレベルアップの1段階
	/// </summary>
	public class SkillLevelUpData : IdData
	{
		public int level;
		public int zell;
		public int[] materialItemIds;
		public int[] materialItemNums;
	}
}
