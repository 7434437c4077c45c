/*
 * Parses a gacha draw result: the gacha id (code 1), the result (code 20), a reward array (code
 * 19), the draw count (code 2) and an end flag (code 3). Read discards the event code, dispatches
 * on each announced parameter and skips any other code.
 */
namespace Briletro
{
    public class GachaExecEvent : EventPacketBase
    {
        /// <summary>
        /// ガチャID
        /// </summary>
        public int GachaId;

        /// <summary>
        /// 抽選結果
        /// </summary>
        public GachaResult Result;

        /// <summary>
        /// ガチャ抽選結果
        /// </summary>
        public GachaRewardParam[] Rewards;

        /// <summary>
        /// ガチャ回数 (0は初回)
        /// </summary>
        public int GachaCount;

        /// <summary>
        /// ガチャ終了したか
        /// </summary>
        public bool GachaEnd;

        #region Constructor

        public GachaExecEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.GachaExec;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();

            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 1:
                        GachaId = reader.ReadPackInt32();
                        break;
                    case 20:
                        // The result is one byte cast to GachaResult without validation.
                        Result = (GachaResult) reader.ReadByte();
                        break;
                    case 19:
                        Rewards = reader.ReadParameterPacketArray<GachaRewardParam>();
                        break;
                    case 2:
                        // A GachaCount of 0 marks the first draw, and a missing code 2 also leaves
                        // 0, so the two cases cannot be told apart.
                        GachaCount = reader.ReadPackInt32();
                        break;
                    case 3:
                        // GachaEnd stays false when code 3 is absent.
                        GachaEnd = reader.ReadBool();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion
    }
}
