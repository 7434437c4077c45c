/*
 * Decodes a change in party membership into the list of member object ids.
 */
namespace Briletro
{
    /// <summary>
    /// パーティー参加人数変化イベント
    /// </summary>
    public class PartyMemberChangedEvent : EventPacketBase
    {
        /// <summary> パーティー参加オブジェクトのID リスト</summary>
        public int[] partyMembers;

        /// <summary>
        /// PartyMemberChangedEventのコンストラクタ
        /// </summary>
        public PartyMemberChangedEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.PartyMemberChanged; }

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
                // Despite its name, the PartyMemberNum parameter carries an int array of ids; the
                // member count is that array's length.
                if ( parameterCode == ParameterCode.PartyMemberNum )
                {
                    // partyMembers stays null when the parameter is absent, and a repeated code
                    // replaces the earlier array.
                    partyMembers = reader.ReadIntArray();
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
