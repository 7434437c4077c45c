/*
 * Decodes the party list: an array of PartyMemberParameter packets and the party's maximum size.
 */
namespace Briletro
{
    // パーティーリストを返す
    public class PartyListEvent : EventPacketBase
    {
        // パーティーメンバー一覧
        public PartyMemberParameter[] PartyMembers;

        // パーティーの最大人数
        public byte MemberMaxNum;

        // PartyListEventのコンストラクタ
        public PartyListEvent()
        { }

        // イベントコードの取得
        public override EventCode GetEventCode()
        {
            return EventCode.PartyList;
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
                    // The member array arrives under the generic Array code.
                    case ParameterCode.Array:
                        PartyMembers = reader.ReadParameterPacketArray<PartyMemberParameter>();
                        break;
                    case ParameterCode.PartyMemberMaxNum:
                        // MemberMaxNum is one byte, from 0 to 255, and stays 0 if not sent. It is
                        // not checked against the number of members.
                        MemberMaxNum = reader.ReadByte();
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
