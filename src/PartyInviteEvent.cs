/*
 * Decodes a party invite result into one PartyOperationResult taken from a single byte.
 */
namespace Briletro
{
    // パーティーに招待の結果参加操作
    public class PartyInviteEvent : EventPacketBase
    {
        // パーティー招待の処理結果
        public PartyOperationResult Result;

        // PartyInviteEventのコンストラクタ
        public PartyInviteEvent()
        { }

        // イベントコードの取得
        public override EventCode GetEventCode()
        {
            return EventCode.PartyInvite;
        }

        // 読み込み
        public override void Read(NetworkReader reader)
        {
            // The event code is consumed first.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; ++i)
            {
                var parameterCode = reader.ReadParameterCode();
                // Only PartyOperationResult is kept; PartyLeaveEvent decodes the same way under a
                // different event code.
                if (parameterCode == ParameterCode.PartyOperationResult)
                {
                    // The byte cast is not range-checked.
                    Result = (PartyOperationResult)reader.ReadByte();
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
