/*
 * One row of a job list. The constructor sets only level and master data; the other fields keep
 * their defaults until set.
 */
namespace Briletro
{
	public class UIJobListData
	{
		/// <summary>
		/// Whether the job is equipped by nobody, by this character or by another.
		/// </summary>
		public enum EquipType
        {
            /// <summary>
            /// 何も装備してない.
            /// </summary>
            None,
            /// <summary>
            /// 自分が装備中.
            /// </summary>
            My,
            /// <summary>
            /// 他者が装備中.
            /// </summary>
            Other
        }

        public int level;
		public JobData masterData;
        public int qusetId;
        public bool enabled;
        public bool selected;
        public int allIndex;

		/// <summary>
		/// enabled and selected start false, while qusetId and allIndex start at 0.
		/// </summary>
		public UIJobListData(int level, JobData jobData)
		{
			this.level = level;
			this.masterData = jobData;
		}
	}
}
