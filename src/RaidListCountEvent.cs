/*
 * Decodes the raid list count under code 0 and skips any other code; its event code is
 * RaidListCountReq.
 */
namespace Briletro
{
    public class RaidListCountEvent : EventPacketBase
    {
        public int ListCount;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RaidListCountReq;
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
                        // If code 0 never appears, ListCount keeps its earlier value, which is 0
                        // on a new instance.
                        ListCount = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
