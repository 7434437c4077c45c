/*
 * Decodes a matching start notice: the room type, the maximum, current and minimum headcount, the
 * remaining time, the assist flag and the host character id. Read assigns each tagged parameter it
 * recognizes. The room fields after type use the same parameter codes and readers as
 * MatchingChangedEvent.
 */
namespace Briletro
{

    /// <summary>
    /// マッチング開始通知
    /// </summary>
    public class MatchingStartEvent : EventPacketBase
    {
        /// <summary> マッチングルームの種類 </summary>
        public MatchingType type;

        /// <summary> ルーム最大人数 </summary>
        public int maxPeople;

        /// <summary> ルーム現在人数 </summary>
        public int currentPeople;

        /// <summary> ルーム消滅残り時間 </summary>
        public int remainingTime;

        /// <summary> ルーム最小人数 </summary>
        public int minPeople;

        /// <summary> 協力プレイのオンオフ情報 </summary>
        public bool AssistOn;

        /// <summary> ホストのプレイヤーID </summary>
        public int HostCharacterId;

        /// <summary>
        /// MatchingStartEventのコンストラクタ
        /// </summary>
        public MatchingStartEvent()
        { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.MatchingStart; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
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
                    // type is a packed integer cast to MatchingType without a range check.
                    case ParameterCode.Type:            type            = (MatchingType)reader.ReadPackInt32(); break;
                    case ParameterCode.MaxPeople:       maxPeople       = reader.ReadPackInt32(); break;
                    case ParameterCode.CurrentPeople:   currentPeople   = reader.ReadPackInt32(); break;
					case ParameterCode.RemainingTime:   remainingTime   = reader.ReadPackInt32(); break;
					case ParameterCode.MinPeople:       minPeople       = reader.ReadPackInt32(); break;
					// AssistOn is the only boolean and is read with ReadBool.
					case ParameterCode.AssistOn:        AssistOn        = reader.ReadBool(); break;
					case ParameterCode.HostCharacterid: HostCharacterId = reader.ReadPackInt32(); break;
                    // Unknown codes are skipped. Any room value that is not sent stays 0, or false
                    // for AssistOn.
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
