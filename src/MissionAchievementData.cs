namespace Briletro
{
	/// <summary>
	/// The mission (achievement) that a MissionProgressData counts toward.
	/// </summary>
	public class MissionAchievementData
	{
	}
}
