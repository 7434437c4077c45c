/*
 * Decodes a location registration result: the host name to connect to and the protocol kind. Read
 * stores those two parameters and skips everything else.
 */
namespace Briletro
{
    /// <summary>
    /// ロケーション登録の結果
    /// </summary>
    public class LocationEvent : EventPacketBase
    {
        /// <summary> 実際に接続するホスト名 </summary>
        public string host;

        /// <summary> プロトコルの種類 </summary>
        public NetworkProtocol protocol;

        /// <summary>
        /// LocationEventのコンストラクタ
        /// </summary>
        public LocationEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.Location; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed before the counted parameter list.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    case ParameterCode.HostName: host = reader.ReadString(); break;
                    // The protocol is read as a packed 32-bit integer and cast to NetworkProtocol
                    // without checking that it is a defined value. When absent, it stays at the
                    // enum's zero value.
                    case ParameterCode.Protocol: protocol = (NetworkProtocol)reader.ReadPackInt32(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
