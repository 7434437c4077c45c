/*
 * Decodes a status snapshot: a leader index under code 1, an array of player statuses under code
 * 224 and a nation under code 219.
 */
namespace Briletro
{
    public class StatusEvent : EventPacketBase
    {
        public int LeaderIndex;
        public PlayerStatusPacket[] playerStatuses;
        public NationType nation;
        
        public override EventCode GetEventCode()
        {
            return EventCode.Status;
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
                        // LeaderIndex is read independently of playerStatuses, and nothing here
                        // checks it against the array length.
                        LeaderIndex = reader.ReadPackInt32();
                        break;
                    case 224:
                        playerStatuses = reader.ReadParameterPacketArray<PlayerStatusPacket>();
                        break;
                    case 219:
                        // The nation is cast from a single byte.
                        nation = (NationType) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
