/*
 * Decodes a raid ranking reply: a success flag (code 1) and an array of ranking entries (code 26),
 * each built by RaidRankingParameter.
 */
namespace Briletro
{
    public class RaidRankingEvent : EventPacketBase
    {
        public RequestSuccess Response;
        public RaidRankingParameter[] RaidList;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RaidRankingReq;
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
                        // If code 1 is absent, Response stays at its default 0, which is Success.
                        Response = (RequestSuccess) reader.ReadByte();
                        break;
                    case 26:
                        RaidList = reader.ReadParameterPacketArray<RaidRankingParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        /// <summary>
        /// Byte-backed to match the single byte read above. This nested type is distinct from
        /// RaidRewardEvent's enum of the same name.
        /// </summary>
        public enum RequestSuccess : byte
        {
            Success = 0,
            NotFound = 1,
        }
    }
}
