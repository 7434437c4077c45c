/*
 * Decodes a solo mode setting: one byte under code 210, cast to SoloMode.
 */
namespace Briletro
{
    public class SoloModeEvent : EventPacketBase
    {
        public SoloMode soloMode;
        
        public override EventCode GetEventCode()
        {
            return EventCode.SoloMode;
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
                    case 210:
                        // Only code 210 is recognised. Any other pair, including one with code 0,
                        // is skipped, and soloMode keeps its prior value.
                        soloMode = (SoloMode) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
