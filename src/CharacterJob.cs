namespace Briletro
{
	/// <summary>
	/// キャラクターのジョブ一覧 (JobListEvent)
	/// </summary>
	public class CharacterJob
	{
		public CharacterJobStatus[] jobList = new CharacterJobStatus[0];
		//! 一覧をサーバーに取り直すか (画面が要求の前に true にし, 受け取ると false)
		public bool updateJobList = true;

		public void FromPacket(JobListEvent packet)
		{
			int num = (packet.JobList != null) ? packet.JobList.Length : 0;
			this.jobList = new CharacterJobStatus[num];
			for (int i = 0; i < num; i++)
			{
				CharacterJobStatus status = new CharacterJobStatus();
				status.jobId = packet.JobList[i].JobId;
				status.jobLv = packet.JobList[i].JobLv;
				status.jobExp = packet.JobList[i].JobExp;
				this.jobList[i] = status;
			}
			this.updateJobList = false;
		}

		//! ジョブの状態; null when the job is not in the list.
		public CharacterJobStatus GetJobStatus(int jobId)
		{
			for (int i = 0; i < this.jobList.Length; i++)
			{
				if (this.jobList[i].jobId == jobId)
				{
					return this.jobList[i];
				}
			}
			return null;
		}
	}
}
