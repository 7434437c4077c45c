namespace Briletro
{
	/// <summary>
	/// ジョブマスタの1件
	/// </summary>
	public class JobData : IdData
	{
		public string jobName;
		public string jobExplanation;
		public int rank;

		/// <summary>
		/// 最大ジョブレベル: the last level in the job's status table, 1 when it has none.
		/// </summary>
		public int GetLevelMax(MasterJobStatusData masterJobStatusData)
		{
			JobStatusData jobStatusData = masterJobStatusData.GetById(this.id);
			if (jobStatusData == null || jobStatusData.levels.Length == 0)
			{
				return 1;
			}
			return jobStatusData.levels[jobStatusData.levels.Length - 1].level;
		}
	}
}
