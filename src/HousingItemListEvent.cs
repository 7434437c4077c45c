/*
 * Parses an array of ItemMstIdWithStackParameter under code 0 into HousingItemList. Read discards
 * the event code, loops over the announced parameter count and skips other codes. The array stays
 * null without code 0, and a repeated code 0 keeps only the last array.
 */
namespace Briletro
{
    public class HousingItemListEvent : EventPacketBase
    {
        public ItemMstIdWithStackParameter[] HousingItemList;

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingItemList;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        HousingItemList = reader.ReadParameterPacketArray<ItemMstIdWithStackParameter>();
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
