/*
 * Parses the gacha list as an array of GachaParam under code 16. Read discards the event code,
 * loops over the announced parameter count and hands every other code to SkipParameter.
 */
namespace Briletro
{
    public class GachaListEvent : EventPacketBase
    {
        /// <summary>
        /// ガチャリスト取得
        /// </summary>
        public GachaParam[] GachaList;

        #region Constructor

        public GachaListEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.GachaList;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();

            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 16:
                        // GachaList stays null without code 16. If code 16 repeats, only the last
                        // array is kept.
                        GachaList = reader.ReadParameterPacketArray<GachaParam>();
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
