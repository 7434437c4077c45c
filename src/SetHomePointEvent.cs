/*
 * Decodes the reply to setting a home point, which is a single boolean under code 0.
 */
namespace Briletro
{
    public class SetHomePointEvent : EventPacketBase
    {
        public bool result;
        
        public override EventCode GetEventCode()
        {
            return EventCode.SetHomePoint;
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
                        // If code 0 is absent, result stays false on a fresh instance, the same as
                        // an explicit failure.
                        result = reader.ReadBool();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
