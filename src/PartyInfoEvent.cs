/*
 * Decodes a party state notice: the party id, the target player's id and name, and the notice
 * type. Read assigns each recognized tagged parameter and skips the others.
 */
namespace Briletro
{
    // パーティー状態通知
    public class PartyInfoEvent : EventPacketBase
    {
        // パーティーのID
        public int PartyId;

        // 対象プレイヤーID
        public int PlayerId;

        // 対象プレイヤー名
        public string PlayerName;

        // パーティー状態通知種別
        public PartyNotifyType Type;

        // PartyInfoEventのコンストラクタ
        public PartyInfoEvent()
        { }

        // イベントコードの取得
        public override EventCode GetEventCode()
        {
            return EventCode.PartyInfo;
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
                    case ParameterCode.PartyId:
                        PartyId = reader.ReadPackInt32();
                        break;
                    case ParameterCode.PlayerId:
                        PlayerId = reader.ReadPackInt32();
                        break;
                    case ParameterCode.PlayerName:
                        PlayerName = reader.ReadString();
                        break;
                    // The PartyNotify code fills Type as a packed integer cast to PartyNotifyType.
                    // The party result events in this set read their enum from one byte instead.
                    case ParameterCode.PartyNotify:
                        Type = (PartyNotifyType)reader.ReadPackInt32();
                        break;
                    // Unknown codes are skipped. Absent fields stay at 0, null or the enum's zero
                    // value.
                    default:
                        reader.SkipParameter();
                        break;
                }
                continue;
            }
        }
    }
}
