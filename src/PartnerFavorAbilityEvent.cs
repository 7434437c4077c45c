/*
 * Decodes the drop rate changed by a partner favor ability into FavorAbilityRate.
 */
namespace Briletro
{
    /// <summary>
    /// パートナー好感度アビリティによるドロップ率情報
    /// </summary>
    public class PartnerFavorAbilityEvent : EventPacketBase
    {
        /// <summary> 変化後のドロップ率 </summary>
        public int FavorAbilityRate;

        /// <summary>
        /// PartnerFavorAbilityEventのコンストラクタ
        /// </summary>
        public PartnerFavorAbilityEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            return EventCode.PartnerFavorAbility;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed before the parameter count.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                // Only FavorAbilityRate is stored; every other parameter is skipped, one per pass.
                if ( parameterCode == ParameterCode.FavorAbilityRate )
                {
                    // The rate is a packed 32-bit integer and stays 0 when the parameter is not
                    // sent.
                    FavorAbilityRate = reader.ReadPackInt32();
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
