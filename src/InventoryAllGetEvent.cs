/*
 * Parses a full inventory snapshot: the item bag as one nested ItemBagPacketParameter (code 43)
 * plus five packed-int currency amounts. Read discards the event code, then for each announced
 * parameter handles codes 43, 41, 242, 234, 2 and 3 and skips all others.
 */
namespace Briletro
{
    public class InventoryAllGetEvent : EventPacketBase
    {
        /// <summary>
        /// 持ってるアイテム
        /// </summary>
        public ItemBagPacketParameter bag;

        /// <summary>
        /// 持ってるガメル
        /// </summary>
        public int gold;

        /// <summary>
        /// 持ってる仮ガメル
        /// </summary>
        public int kariGold;

        /// <summary>
        /// ゴールドリソース - ゴールド
        /// </summary>
        public int gem;

        /// <summary>
        /// ゴールドリソース - ライク
        /// </summary>
        public int likePoint;

        /// <summary>
        /// カジノメダル
        /// </summary>
        public int casinoMedal;

        #region Constructor

        public InventoryAllGetEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.InventoryAllGet;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();

            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 43:
                        // Here code 43 is one nested bag packet, while GachaAfterStatusEvent reads
                        // code 43 as an array, so the same code number is parsed differently in
                        // each event.
                        bag = reader.ReadParameterPacket<ItemBagPacketParameter>();
                        break;
                    // Currency codes 41, 242, 234, 2 and 3 are the same ones
                    // InventoryDividedTransEvent reads into its matching fields. Any amount whose
                    // code is absent stays 0.
                    case 41:
                        gold = reader.ReadPackInt32();
                        break;
                    case 242:
                        kariGold = reader.ReadPackInt32();
                        break;
                    case 234:
                        gem = reader.ReadPackInt32();
                        break;
                    case 2:
                        likePoint = reader.ReadPackInt32();
                        break;
                    case 3:
                        casinoMedal = reader.ReadPackInt32();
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
