/*
 * Decodes the reply to a raid reward request, which holds only a response byte under code 1.
 */
namespace Briletro
{
    public class RaidRewardEvent : EventPacketBase
    {
        public RequestSuccess Response;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RaidRewardReq;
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
                        Response = (RequestSuccess) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        /// <summary>
        /// The byte on the wire maps to these members. Bytes 3–255 cast to unnamed values, and an
        /// absent code 1 leaves Response at Success (0).
        /// </summary>
        public enum RequestSuccess : byte
        {
            Success = 0,
            NotFound = 1,
            InvalidStatus = 2,
        }
    }
}
