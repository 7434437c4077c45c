/*
 * Decodes a partner limit break result as a success flag plus the changed and consumed item lists.
 * Its Read matches PartnerBuildUpEvent code for code, and only GetEventCode tells the two apart.
 */
namespace Briletro
{
    /// <summary>
    /// パートナー限界突破したときに来る情報
    /// </summary>
    public class PartnerBuildUpLimitBreakEvent : EventPacketBase
    {
        /// <summary>限界突破が完了したか </summary>
        public bool Result;

        /// <summary>変化したアイテムリスト </summary>
        public ItemDataPacketParameter[] ChangeItem;

        /// <summary>消費したアイテムリスト </summary>
        public ItemDataPacketParameter[] LoseItem;

        /// <summary>
        /// PartnerBuildUpLimitBreakEventのコンストラクタ
        /// </summary>
        public PartnerBuildUpLimitBreakEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            // PartnerLimitBreak is what distinguishes this event from PartnerBuildUpEvent.
            return EventCode.PartnerLimitBreak;
        }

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
                    case ParameterCode.Result: Result = reader.ReadBool(); break;
                    // The item arrays stay null when their codes are not sent, and nothing here
                    // ties them to Result, so a list may be null even when Result is true.
                    case ParameterCode.ChangeItem: ChangeItem = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
                    case ParameterCode.LoseItem: LoseItem = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
