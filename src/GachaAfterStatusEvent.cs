/*
 * Parses an event with three ItemDataPacketParameter arrays (gained, changed and lost items) and a
 * remaining gold amount. Read discards the event code, then for each announced parameter reads an
 * array for code 43, 44 or 45, or a packed int for code 41. Other codes go to SkipParameter.
 */
namespace Briletro
{
    public class GachaAfterStatusEvent : EventPacketBase
    {
        /// <summary>
        /// 増えたアイテムのリスト
        /// </summary>
        public ItemDataPacketParameter[] GetItems;

        /// <summary>
        /// もともと持っていたアイテムで個数変動があったアイテムのリスト
        /// </summary>
        public ItemDataPacketParameter[] ChangeItems;

        /// <summary>
        /// 減ったアイテムのリスト
        /// </summary>
        public ItemDataPacketParameter[] LoseItems;

        /// <summary>
        /// 残ってるガメル
        /// </summary>
        public int Gold;

        #region Constructor

        public GachaAfterStatusEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.GachaAfterStatus;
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
                        // Any array whose code is absent stays null, so code that uses GetItems,
                        // ChangeItems or LoseItems must handle null.
                        GetItems = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    case 44:
                        ChangeItems = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    case 45:
                        LoseItems = reader.ReadParameterPacketArray<ItemDataPacketParameter>();
                        break;
                    // InventoryAllGetEvent also uses code 41 for gold, but it reads code 43 as a
                    // single ItemBagPacketParameter rather than an array.
                    case 41:
                        Gold = reader.ReadPackInt32();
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
