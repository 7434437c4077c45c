namespace Briletro
{
	/// <summary>
	/// グループファインダーのコンテンツの参加条件: the quest to have cleared and the job level range
	/// (both ends included) that UIGroupFinderInfoMenu checks.
	/// </summary>
	public class GroupFinderConditionElemData
	{
		public int clearQuestId;
		public int minLevel;
		public int maxLevel;
	}
}
