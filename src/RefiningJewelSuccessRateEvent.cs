/*
 * Decodes the success rate table for jewel refining: an array of RefiningJewelSuccessRateParameter
 * entries under code 0.
 */
namespace Briletro
{
    public class RefiningJewelSuccessRateEvent : EventPacketBase
    {
        public RefiningJewelSuccessRateParameter[] RateList;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RefiningJewelSuccessRate;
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
                    case 0:
                        // Each element is decoded by its own type. RateList stays null on a fresh
                        // instance if code 0 never arrives, and other codes are skipped.
                        RateList = reader.ReadParameterPacketArray<RefiningJewelSuccessRateParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
