/*
 * Decodes the reply to a field replacement: a success flag under code 1 and the gold left
 * afterward under code 41.
 */
namespace Briletro
{
    public class ReplaceFieldEvent : EventPacketBase
    {
        public bool success;
        public int AfterGold;
        
        public override EventCode GetEventCode()
        {
            return EventCode.ReplaceField;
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
                        success = reader.ReadBool();
                        break;
                    // Code 41 is read regardless of success, so AfterGold keeps its prior value
                    // whenever the packet omits it.
                    case 41:
                        AfterGold = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
