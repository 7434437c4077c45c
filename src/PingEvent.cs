/*
 * Decodes a ping event that stores no data. Read only consumes the packet's parameters.
 */
namespace Briletro
{
    /// <summary>
    /// Pingコールでのイベントの結果
    /// </summary>
    public class PingEvent : EventPacketBase
    {
        /// <summary>
        /// PingEventのコンストラクタ
        /// </summary>
        public PingEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.Ping; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is read and discarded, then each counted parameter is skipped.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // Every code lands here, so any parameters sent are passed over.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
