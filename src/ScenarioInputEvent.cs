/*
 * Decodes the reply to scenario input: the scenario id under code 206 and a response code under
 * code 1.
 */
namespace Briletro
{
    public class ScenarioInputEvent : EventPacketBase
    {
        public int scenarioId;
        public ScenarioInputResponseCode result;
        
        public override EventCode GetEventCode()
        {
            return EventCode.ScenarioInput;
        }
        
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                // The order of cases does not matter, because each pair is matched by its code.
                switch (parameterCode)
                {
                    case 206:
                        scenarioId = reader.ReadPackInt32();
                        break;
                    case 1:
                        // The response is cast from a packed int, not from a byte.
                        result = (ScenarioInputResponseCode) reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
