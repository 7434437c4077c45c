/*
 * One job's level and experience, filled per entry by CharacterJob.FromPacket.
 */
namespace Briletro
{
	/// <summary>
	/// ジョブ1つの習熟状態
	/// </summary>
	public class CharacterJobStatus
	{
		/// <summary>
		/// CharacterJob.GetJobStatus returns the first entry with this id.
		/// </summary>
		public int jobId;
		public int jobLv;
		public int jobExp;
	}
}
