/*
 * Parses an inventory change: a one-byte response code, a trade type with its id and sub id, and
 * three TradePacketParameter lists for gained, lost and changed items. Read discards the event
 * code, then for each announced parameter handles codes 1, 70 to 74 and 76, and skips any others.
 */
namespace Briletro
{
    public class InventoryUpdateEvent : EventPacketBase
    {
        /// <summary>
        /// 処理結果
        /// </summary>
        public InventoryUpdateResponseCode responseCode;

        /// <summary>
        /// 増減理由
        /// </summary>
        public TradeType tradeType;

        /// <summary>
        /// 増減理由ID
        /// </summary>
        public int tradeId;

        /// <summary>
        /// 増減理由SubID
        /// </summary>
        public int tradeSubId;

        /// <summary>
        /// 増加アイテム一覧
        /// </summary>
        public TradePacketParameter inventoryGet;

        /// <summary>
        /// 減少アイテム一覧
        /// </summary>
        public TradePacketParameter inventoryLose;

        /// <summary>
        /// 個数が変化したアイテム一覧
        /// </summary>
        public TradePacketParameter inventoryChange;

        #region Constructor

        public InventoryUpdateEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.InventoryUpdate;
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
                        // The response code is a single byte while tradeType is a packed int, and
                        // both are cast to their enums without range checks.
                        responseCode = (InventoryUpdateResponseCode) reader.ReadByte();
                        break;
                    case 71:
                        tradeType = (TradeType) reader.ReadPackInt32();
                        break;
                    case 70:
                        // tradeId and tradeSubId stay 0 when codes 70 and 76 are absent.
                        tradeId = reader.ReadPackInt32();
                        break;
                    case 76:
                        tradeSubId = reader.ReadPackInt32();
                        break;
                    case 72:
                        // Each of the three lists stays null if its code is missing. For example,
                        // a packet that sends only code 72 leaves inventoryLose and
                        // inventoryChange null.
                        inventoryGet = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 73:
                        inventoryLose = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 74:
                        inventoryChange = reader.ReadParameterPacket<TradePacketParameter>();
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
