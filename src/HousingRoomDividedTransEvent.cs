/*
 * Parses an array of HousingEditObjectParameter under code 0 into ObjectDatas. Read discards the
 * event code, loops over the parameter count and skips other codes, leaving ObjectDatas null if
 * code 0 never arrives.
 */
namespace Briletro
{
    public class HousingRoomDividedTransEvent : EventPacketBase
    {
        /// <summary>
        /// パケットが分割する基準
        /// </summary>
        public const int PacketLimit = 100;

        /// <summary>
        /// ホームページ情報
        /// </summary>
        public HousingEditObjectParameter[] ObjectDatas;

        #region Constructor

        public HousingRoomDividedTransEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingRoomDividedTrans;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        ObjectDatas = reader.ReadParameterPacketArray<HousingEditObjectParameter>();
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
