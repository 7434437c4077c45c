/*
 * Decodes a partner action answer: the action id, an array of QandAParam answers, the next
 * sequence id and the last selection time. Read stores each recognized tagged parameter.
 */
namespace Briletro
{
    /// <summary>
    /// パートナーアクションの答えと言動
    /// </summary>
    public class PartnerActionsEvent : EventPacketBase
    {
        /// <summary> 言動番号 </summary>
        public int partnerActionId;

        /// <summary> 回答 </summary>
        public QandAParam[] answers;

        /// <summary> 次の回答番号 </summary>
        public ushort nextSequenceId;

        /// <summary> 最終選択日時 </summary>
        public DateTimePacket lastTime;

        /// <summary>
        /// PartnerActionsEventのコンストラクタ
        /// </summary>
        public PartnerActionsEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.PartnerActions; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is read and discarded.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    case ParameterCode.PartnerActionId: partnerActionId = reader.ReadPackInt32(); break;
                    case ParameterCode.Answers: answers = reader.ReadParameterPacketArray<QandAParam>(); break;
                    // nextSequenceId is read with ReadUShort, so its range is 0 to 65535.
                    case ParameterCode.NextSequenceId: nextSequenceId = reader.ReadUShort(); break;
                    // lastTime is a nested DateTimePacket and stays null if LastTime is not sent.
                    case ParameterCode.LastTime: lastTime = reader.ReadParameterPacket<DateTimePacket>(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
