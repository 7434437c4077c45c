/*
 * Decodes a partner build state change: a limit break value, a build limit, a status packet, the
 * maximum limit break count and the accumulated build count. Its parameters use generic codes, so
 * the mapping in Read is the only link between each code and its meaning.
 */
namespace Briletro
{
    /// <summary>
    /// パートナー強化値が変化した際の通知
    /// </summary>
    public class PartnerBuildStateEvent : EventPacketBase
    {
        /// <summary>限界突破回数　パートナーの状態　下1桁 =実行回数上限(0~9) 下2桁 = 限界突破回数（Partner_Conditionの増分値）の最大値</summary>
        public int limitBreak;

        /// <summary>強化回数　パートナーの状態　下1桁 = 実行回数上限(0~9) </summary>
        public int buildLimit;

        /// <summary>パートナー強化値パラメータ </summary>
        public CharacterStatusBasePacket buildState;

        /// <summary>可能な限界突破回数の最大値 </summary>
        public int maxLimitBreakCnt;

        /// <summary>限界突破して得た増分の値 </summary>
        public int buildCount;

        /// <summary>
        /// PartnerBuildStateEventのコンストラクタ
        /// </summary>
        public PartnerBuildStateEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            // The event code is PartnerBuildUpValue, which differs from the class name.
            return EventCode.PartnerBuildUpValue;
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is read without being checked.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    // Value0 to Value3 go to limitBreak, buildLimit, maxLimitBreakCnt and
                    // buildCount in that order. Swapping a code here silently swaps their
                    // meanings.
                    case ParameterCode.Value0: limitBreak = reader.ReadPackInt32(); break;
                    case ParameterCode.Value1: buildLimit = reader.ReadPackInt32(); break;
                    // StatusBase fills buildState as a nested packet, which stays null if absent.
                    case ParameterCode.StatusBase: buildState = reader.ReadParameterPacket<CharacterStatusBasePacket>(); break;
                    case ParameterCode.Value2: maxLimitBreakCnt = reader.ReadPackInt32(); break;
                    case ParameterCode.Value3: buildCount = reader.ReadPackInt32(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
