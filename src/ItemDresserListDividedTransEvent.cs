/*
 * Parses an array of ItemDataPacketParameter under code 0, the same item type that
 * ItemBagDividedTransEvent reads under code 44, and GetEventCode reports
 * EventCode.ItemDresserDividedList. Read discards the event code, skips unmatched codes and leaves
 * itemDatas null without code 0.
 */
namespace Briletro
{
    public class ItemDresserListDividedTransEvent : EventPacketBase
    {
        public ItemDataPacketParameter[] itemDatas;

        #region Constructor

        public ItemDresserListDividedTransEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.ItemDresserDividedList;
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
