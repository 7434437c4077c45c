namespace Briletro
{
	/// <summary>
	/// ジョブスキルのレベル別データ: the skill ids learned at one job level.
	/// </summary>
	public class JobSkillLevelData
	{
		public int level;
		public int[] skillIds;
	}
}
