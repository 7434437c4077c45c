/*
 * Decodes a party leave result into a PartyOperationResult read as one byte.
 */
namespace Briletro
{
    // パーティー離脱の結果通知
    public class PartyLeaveEvent : EventPacketBase
    {
        // パーティー離脱の処理結果
        public PartyOperationResult Result;

        // PartyLeaveEventのコンストラクタ
        public PartyLeaveEvent()
        { }

        // イベントコードの取得
        public override EventCode GetEventCode()
        {
            return EventCode.PartyLeave;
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
                // Only PartyOperationResult is stored, with the same decoding as PartyInviteEvent.
                if (parameterCode == ParameterCode.PartyOperationResult)
                {
                    // Result keeps the enum's zero value if the parameter never arrives.
                    this.Result = (PartyOperationResult)reader.ReadByte();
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
