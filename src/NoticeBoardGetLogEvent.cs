/*
 * Decodes a notice board fetch into an array of NoticeBoardTextParameter packets carried by the
 * NoticeBoardGetLog parameter.
 */
namespace Briletro
{
    /// <summary>
    /// 掲示板を取得するAPIの結果
    /// </summary>
    public class NoticeBoardGetLogEvent : EventPacketBase
    {
        /// <summary> 掲示板テキスト配列 </summary>
        public NoticeBoardTextParameter[] Texts;

        /// <summary>
        /// NoticeBoardGetLogEventのコンストラクタ
        /// </summary>
        public NoticeBoardGetLogEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            return EventCode.NoticeBoardGetLog;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed before the parameter count.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                // The parameter code has the same name as the event code that GetEventCode
                // returns, but it is matched against ParameterCode.
                if ( parameterCode == ParameterCode.NoticeBoardGetLog )
                {
                    // Texts stays null when the parameter is absent. If the code repeats, the
                    // later array replaces the earlier one.
                    Texts = reader.ReadParameterPacketArray<NoticeBoardTextParameter>();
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
