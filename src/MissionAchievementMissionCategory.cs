namespace Briletro
{
	/// <summary>
	/// What a mission (achievement) counts; the screens report each done action through
	/// MissionManager.CountProgress.
	/// </summary>
	public enum MissionAchievementMissionCategory
	{
		ScreenShot,
		BuidUpSkill,
		HarvestCount,
	}
}
