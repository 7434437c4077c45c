namespace Briletro
{
	/// <summary>
	/// One row of the passive skill tab (LegacyUIStatusDetailWindow): what kind of passive it is
	/// (a job's skill, a common skill or an equipment's), the kind's label, the passive's name and,
	/// for skills, the job that teaches it.
	/// </summary>
	public class UIPassiveSkillData
	{
		public enum SkillType
		{
			Job,
			Common,
			Equip,
		}

		public int allIndex;
		public SkillType type;
		public string typeText;
		public string passiveName;
		public string jobName;
	}
}
