/*
 * Decodes a partner build up result: a success flag and two item lists, the changed items and the
 * consumed ones. PartnerBuildUpLimitBreakEvent reads the same codes the same way and differs only
 * in its event code.
 */
namespace Briletro
{
    /// <summary>
    /// パートナー強化したときに来る情報
    /// </summary>
    public class PartnerBuildUpEvent : EventPacketBase
    {
        /// <summary>強化が完了したか </summary>
        public bool Result;

        /// <summary>変化したアイテムリスト </summary>
        public ItemDataPacketParameter[] ChangeItem;

        /// <summary>消費したアイテムリスト </summary>
        public ItemDataPacketParameter[] LoseItem;

        /// <summary>
        /// PartnerBuildUpEventのコンストラクタ
        /// </summary>
        public PartnerBuildUpEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            return EventCode.PartnerBuildUp;
        }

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
                switch ( parameterCode )
                {
                    // Result stays false if its parameter is absent.
                    case ParameterCode.Result: Result = reader.ReadBool(); break;
                    case ParameterCode.ChangeItem: ChangeItem = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
                    // ChangeItem and LoseItem share a packet type, so only the parameter code
                    // decides which field an array goes into.
                    case ParameterCode.LoseItem: LoseItem = reader.ReadParameterPacketArray<ItemDataPacketParameter>(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
