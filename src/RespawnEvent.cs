/*
 * Decodes a respawn reply: the revive type under code 1 and a response code under code 208.
 */
namespace Briletro
{
    public class RespawnEvent : EventPacketBase
    {
        public ReviveType result;
        public ReviveResponseCode reason;
        
        public override EventCode GetEventCode()
        {
            return EventCode.Respawn;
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
                        // Both enums here are cast from ReadPackInt32 values rather than from
                        // single bytes.
                        result = (ReviveType) reader.ReadPackInt32();
                        break;
                    case 208:
                        // An absent code 208 leaves reason at its default 0.
                        reason = (ReviveResponseCode) reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
