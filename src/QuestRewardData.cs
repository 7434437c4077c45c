namespace Briletro
{
	/// <summary>
	/// The reward that a mission's progress (MissionProgressData) pays out.
	/// </summary>
	public class QuestRewardData
	{
	}
}
