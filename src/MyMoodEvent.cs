/*
 * Decodes the player's own one-line message from the UserLocalMood parameter into Message.
 */
namespace Briletro
{
    /// <summary>
    /// 一言情報
    /// </summary>
    public class MyMoodEvent : EventPacketBase
    {
        /// <summary> 一言 </summary>
        public string Message;
        
        /// <summary>
        /// MyMoodEventのコンストラクタ
        /// </summary>
        public MyMoodEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.MyMood; }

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
                // Either branch consumes one parameter per pass. Message stays null if
                // UserLocalMood never appears, and a repeated code overwrites it.
                if ( parameterCode == ParameterCode.UserLocalMood )
                {
                    Message = reader.ReadString();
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
