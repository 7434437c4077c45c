/*
 * Holds one mission's data, its reward, progress toward target, and received flag.
 */
namespace Briletro
{
	public class MissionProgressData
	{
		public MissionAchievementData	missionData;
		public QuestRewardData			questRewardData;
		public int			count;
		public int			targetCount;
		public bool			received;
	}
}
