/*
 * Decodes a batch of partner action answers into an array of LastQandAParam packets taken from the
 * ManyAnswers parameter.
 */
namespace Briletro
{
    /// <summary>
    /// パートナーアクションの答えと言動
    /// </summary>
    public class ManyPartnerActionsEvent : EventPacketBase
    {
        /// <summary> 回答 </summary>
        public LastQandAParam[] manyAnswers;

        /// <summary>
        /// ManyPartnerActionsEventのコンストラクタ
        /// </summary>
        public ManyPartnerActionsEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.ManyPartnerActions; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is read only to advance past it.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // manyAnswers stays null if ManyAnswers is absent; if the code repeats, the
                    // last array read wins.
                    case ParameterCode.ManyAnswers: manyAnswers = reader.ReadParameterPacketArray<LastQandAParam>(); break;
                    // Other codes are skipped so that each pass still consumes one parameter.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
