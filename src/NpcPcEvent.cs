/*
 * Decodes one NPC entrant in an area: an index, character id, name, avatar type and human avatar
 * parameters. Read assigns the tagged parameters it recognizes in whatever order they come.
 */
namespace Briletro
{
    /// <summary>
    /// エリアのNPCデータ
    /// </summary>
    public class NpcPcEvent : EventPacketBase
    {
        /// <summary> NPCインデックス </summary>
        public byte NpcIndex;

        /// <summary> 登場者ID </summary>
        public int CharacterId;

        /// <summary> 登場者名 </summary>
        public string Name;

        /// <summary> 登場者Avatarのタイプ </summary>
        public EntrantAvatarType avatarType;

        /// <summary> 人型Avatarで必要なパラメータ </summary>
        public HumanAvatarPacket humanAvatar;

        /// <summary>
        /// NpcPcEventのコンストラクタ
        /// </summary>
        public NpcPcEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.NpcPc; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed without being compared.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // NpcIndex is a raw byte, so it ranges from 0 to 255.
                    case ParameterCode.NpcIndex: NpcIndex = reader.ReadByte(); break;
                    case ParameterCode.CharacterId: CharacterId = reader.ReadPackInt32(); break;
                    // The CharacterName code fills Name.
                    case ParameterCode.CharacterName: Name = reader.ReadString(); break;
                    case ParameterCode.AvatarType: avatarType = (EntrantAvatarType)reader.ReadByte(); break;
                    // humanAvatar is read whenever its code is present, whatever avatarType holds,
                    // and stays null otherwise.
                    case ParameterCode.HumanAvatarPacket: humanAvatar = reader.ReadParameterPacket<HumanAvatarPacket>(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
