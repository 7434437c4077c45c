/*
 * One rarity's enhancement level caps, where each limit break raises the cap by a fixed step.
 */
namespace Briletro
{
	/// <summary>
	/// レアリティ基本の1件
	/// </summary>
	public class RarityBaseData : IdData
	{
		public int maxBuildLevel;
		public int LimitBreakCount;
		//! 限界突破1回で上がる最大レベル
		public int limitBreakLevelUp;

		/// <summary>
		/// 限界突破回数に応じた最大強化レベル
		/// </summary>
		public int GetItemLevelMax(int overLimit)
		{
			// For example, maxBuildLevel 40, limitBreakLevelUp 5 and overLimit 2 give 50.
			return this.maxBuildLevel + this.limitBreakLevelUp * overLimit;
		}
	}
}
