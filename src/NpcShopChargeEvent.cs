/*
 * Decodes the product list of a charge pass NPC shop into an array of RewardWithChargeParameter
 * packets.
 */
namespace Briletro
{
    /// <summary>
    /// 課金パスのNPCショップの商品情報
    /// </summary>
    public class NpcShopChargeEvent : EventPacketBase
    {
        /// <summary> 商品リスト </summary>
        public RewardWithChargeParameter[] ShowCase;

        /// <summary>
        /// NpcShopChargeEventのコンストラクタ
        /// </summary>
        public NpcShopChargeEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.NpcShopCharge; }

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
                // Only NpcShopShowcaseList is kept. Each other parameter is skipped, so one
                // parameter is consumed per pass.
                if ( parameterCode == ParameterCode.NpcShopShowcaseList )
                {
                    // ShowCase stays null when the list parameter is missing.
                    ShowCase = reader.ReadParameterPacketArray<RewardWithChargeParameter>();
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
