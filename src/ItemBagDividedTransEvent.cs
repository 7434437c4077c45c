/*
 * Parses an array of ItemDataPacketParameter under code 44 into itemDatas. Read discards the event
 * code, loops over the announced parameter count and skips other codes. itemDatas is null if code
 * 44 never arrives, and a repeated code 44 replaces the array rather than extending it.
 */
namespace Briletro
{
    public class ItemBagDividedTransEvent : EventPacketBase
    {
        /// <summary>
        /// パケットが分割する基準
        /// </summary>
        public const int PacketLimit = 100;

        /// <summary>
        /// アイテムバッグのリスト
        /// </summary>
        public ItemDataPacketParameter[] itemDatas;

        #region Constructor

        public ItemBagDividedTransEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemBagDividedTrans;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 44:
                        itemDatas = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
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
