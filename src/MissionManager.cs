using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// The field's tally of mission progress: each category adds up the counts the screens report
	/// (a picture taken, a skill built up, a harvest made).
	/// </summary>
	public class MissionManager
	{
		private Dictionary<MissionAchievementMissionCategory, int> _progress = new Dictionary<MissionAchievementMissionCategory, int>();

		public void CountProgress(MissionAchievementMissionCategory category, int count)
		{
			int current;
			_progress.TryGetValue(category, out current);
			_progress[category] = current + count;
		}
	}
}
