/*
 * Decodes a delivery box view: items under code 52, each read as a LoginBonusParameter, and a
 * filtered count under code 1.
 */
namespace Briletro
{
    public class ReferenceDeliveryBoxEvent : EventPacketBase
    {
        public LoginBonusParameter[] BonusItems;
        public int FilterdDeliveryBoxNum;
        
        public override EventCode GetEventCode()
        {
            return EventCode.DeliveryBox;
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
                    case 52:
                        BonusItems = reader.ReadParameterPacketArray<LoginBonusParameter>();
                        break;
                    case 1:
                        // Nothing here ties this count to BonusItems.Length; the two are separate
                        // parameters.
                        FilterdDeliveryBoxNum = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
