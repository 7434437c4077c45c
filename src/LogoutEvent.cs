/*
 * Decodes a logout notification that stores nothing. Read walks the packet's parameters only to
 * consume them.
 */
namespace Briletro
{
    /// <summary>
    /// ログアウト通知
    /// </summary>
    public class LogoutEvent : EventPacketBase
    {
        /// <summary>
        /// LogoutEventのコンストラクタ
        /// </summary>
        public LogoutEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.Logout; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed, then each counted parameter's code is read and skipped.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // Every code reaches the default branch, so any parameters sent are passed
                    // over.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
