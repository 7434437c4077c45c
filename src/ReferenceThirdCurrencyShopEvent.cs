/*
 * Decodes a third currency shop view, which carries only an int array of product ids under code 1.
 */
namespace Briletro
{
    public class ReferenceThirdCurrencyShopEvent : EventPacketBase
    {
        public int[] ProductIds;
        
        public override EventCode GetEventCode()
        {
            return EventCode.ReferenceThirdCurrencyShop;
        }
        
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 1:
                        // ProductIds stays null on a fresh instance if code 1 is missing, and any
                        // other code is skipped.
                        ProductIds = reader.ReadIntArray();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
