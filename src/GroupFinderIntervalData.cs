namespace Briletro
{
	/// <summary>
	/// グループファインダーのコンテンツの開催期間: its end, in the DateTime ticks UIGroupFinderInfoMenu
	/// counts the time left from.
	/// </summary>
	public class GroupFinderIntervalData
	{
		public long endTimeTicks;

		public long GetEndTimeTicks()
		{
			return endTimeTicks;
		}
	}
}
