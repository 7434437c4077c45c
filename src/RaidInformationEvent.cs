/*
 * Decodes raid information: an expiry moment as a nested DateTimePacket (code 2), a field id (code
 * 3), HP (code 4) and a join count (code 5). Codes 0 and 1 are not handled, so pairs using them
 * are skipped.
 */
namespace Briletro
{
    public class RaidInformationEvent : EventPacketBase
    {
        public DateTimePacket LimitedAt;
        public int FieldId;
        public int HP;
        public int JoinCount;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RaidInfomation;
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
                    case 2:
                        // LimitedAt is null on a new instance until code 2 is read.
                        LimitedAt = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    case 3:
                        FieldId = reader.ReadPackInt32();
                        break;
                    case 4:
                        HP = reader.ReadPackInt32();
                        break;
                    case 5:
                        JoinCount = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
