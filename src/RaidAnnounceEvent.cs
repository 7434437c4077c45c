/*
 * Decodes a raid announcement that carries only a raid id under code 0; every other code is
 * skipped.
 */
namespace Briletro
{
    public class RaidAnnounceEvent : EventPacketBase
    {
        public long RaidId;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RaidAnnounceEvent;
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
                        // RaidId is filled with ReadLong to match the 64-bit field, not with the
                        // ReadPackInt32 used for int fields.
                        RaidId = reader.ReadLong();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
