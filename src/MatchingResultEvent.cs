/*
 * Decodes a matching result into a single MatchingResponseCode read from the MatchingResult
 * parameter.
 */
namespace Briletro
{

    /// <summary>
    /// マッチングの成立
    /// </summary>
    public class MatchingResultEvent : EventPacketBase
    {
        /// <summary> 結果コード </summary>
        public MatchingResponseCode result;

        /// <summary>
        /// MatchingResultEventのコンストラクタ
        /// </summary>
        public MatchingResultEvent()
        { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.MatchingResult; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed first.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                // Either branch consumes exactly one parameter, so the loop stays in step with
                // parameterCount.
                if ( parameterCode == ParameterCode.MatchingResult )
                {
                    // The packed integer is cast without a range check. With no MatchingResult
                    // parameter, result keeps the enum's zero value.
                    result = (MatchingResponseCode)reader.ReadPackInt32();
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
