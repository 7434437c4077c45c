/*
 * Decodes a partner build reset result: whether the reset happened and the build count.
 */
namespace Briletro
{
    /// <summary>
    /// パートナー強化値リセットの結果
    /// </summary>
    public class PartnerBuildResetEvent : EventPacketBase
    {
        /// <summary>リセットしたか否か </summary>
        public bool Result;

        /// <summary>強化回数 </summary>
        public int BuildLimit;

        /// <summary>
        /// PartnerBuildResetEventのコンストラクタ
        /// </summary>
        public PartnerBuildResetEvent()
        {
        }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode()
        {
            return EventCode.PartnerBuildReset;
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
                    // The RestBuild code carries the boolean stored in Result. Without it, Result
                    // stays false, which looks the same as a failed reset.
                    case ParameterCode.RestBuild: Result = reader.ReadBool(); break;
                    // BuildUpLimit fills BuildLimit, which stays 0 if not sent.
                    case ParameterCode.BuildUpLimit: BuildLimit = reader.ReadPackInt32(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
