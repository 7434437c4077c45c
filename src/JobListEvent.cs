/*
 * Decodes the job list event. Its only stored parameter is an array of JobListParameter packets
 * read under the JobList code, and every other parameter is skipped.
 */
namespace Briletro
{
    /// <summary>
    /// ジョブリストイベント
    /// </summary>
    public class JobListEvent : EventPacketBase
    {
        /// <summary> ジョブリスト用配列 </summary>
        public JobListParameter[] JobList;

        /// <summary>
        /// ジョブリストイベントのコンストラクタ
        /// </summary>
        public JobListEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.JobList; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is read only to move past it.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // JobList stays null when the JobList code is absent from the packet.
                    case ParameterCode.JobList: JobList = reader.ReadParameterPacketArray<JobListParameter>(); break;
                    default: reader.SkipParameter(); break;
                }
            }
            return;
        }
    }
}
