namespace Briletro
{
	/// <summary>
	/// ジョブスキルマスタの1件: the skills a job learns, per job level.
	/// </summary>
	public class JobSkillData : IdData
	{
		//! レベル別の習得スキル
		public JobSkillLevelData[] levels;
	}
}
