/*
 * Decodes a party join result: the operation result and the inviting player's name.
 */
namespace Briletro
{
    // パーティー招待者が許可した際の結果
    public class PartyJoinEvent : EventPacketBase
    {
        // パーティー加入操作処理結果
        public PartyOperationResult Result;

        // キャラクター名
        public string InvitePlayerName;

        // PartyJoinEvent
        public PartyJoinEvent()
        { }

        // イベントコードの取得
        public override EventCode GetEventCode()
        {
            return EventCode.PartyJoin;
        }

        // 読み込み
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
                    case ParameterCode.PartyOperationResult:
                        // The result is one byte cast to PartyOperationResult without a range
                        // check.
                        Result = (PartyOperationResult)reader.ReadByte();
                        break;
                    // The PlayerName code fills InvitePlayerName, which stays null if it is not
                    // sent.
                    case ParameterCode.PlayerName:
                        InvitePlayerName = reader.ReadString();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
                continue;
            }
        }
    }
}
