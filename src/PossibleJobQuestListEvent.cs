/*
 * Decodes the playable job quests into an array of JobQuestParameter packets from the QuestInfo
 * parameter.
 */
namespace Briletro
{
    /// <summary>
    /// 遊べるジョブクエスト情報
    /// </summary>
    public class PossibleJobQuestListEvent : EventPacketBase
    {
        /// <summary> クエストリスト配列 </summary>
        public JobQuestParameter[] QuestList;

        /// <summary>
        /// PossibleJobQuestListEventのコンストラクタ
        /// </summary>
        public PossibleJobQuestListEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.PossibleJobQuestList; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read(NetworkReader reader)
        {
            // The event code is consumed first.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; ++i)
            {
                var parameterCode = reader.ReadParameterCode();
                // Only QuestInfo is kept; other parameters are skipped, one per pass.
                if (parameterCode == ParameterCode.QuestInfo)
                {
                    // QuestList stays null if QuestInfo is missing, and a repeated code replaces
                    // the earlier array.
                    QuestList = reader.ReadParameterPacketArray<JobQuestParameter>();
                    continue;
                }
                else
                {
                    reader.SkipParameter();
                }
            }
        }
    }
}
