/*
 * Decodes the mood information of a nearby player: character id, one-line message, bond name, job
 * id and a status packet. Read stores the recognized tagged parameters and skips the rest.
 */
namespace Briletro
{
    /// <summary>
    /// 周辺のプレイヤー情報にある一言情報
    /// </summary>
    public class OtherMoodEvent : EventPacketBase
    {
        /// <summary> キャラクターID </summary>
        public int CharacterId;

        /// <summary> 一言 </summary>
        public string Mood;

        /// <summary> バトナー名 </summary>
        public string BondName;

        /// <summary> 現在のジョブID </summary>
        public int JobId;

        /// <summary> キャラクター状態 </summary>
        public OtherMoodParameter Status;

        /// <summary>
        /// OtherMoodEventのコンストラクタ
        /// </summary>
        public OtherMoodEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.OtherMood; }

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
                switch ( parameterCode )
                {
                    case ParameterCode.CharacterId: CharacterId = reader.ReadPackInt32(); break;
                    // The Message code fills Mood.
                    case ParameterCode.Message: Mood = reader.ReadString(); break;
                    case ParameterCode.BondName: BondName = reader.ReadString(); break;
                    case ParameterCode.JobId: JobId = reader.ReadPackInt32(); break;
                    // The CharacterStatus code fills Status as a nested OtherMoodParameter packet,
                    // which stays null if absent.
                    case ParameterCode.CharacterStatus: Status = reader.ReadParameterPacket<OtherMoodParameter>(); break;
                    // A repeated code overwrites the value read before it.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
