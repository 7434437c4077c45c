/*
 * Decodes the block list answer by reading tagged parameters in turn. Code 0 is the result byte, 1
 * the cap and 2 the blocked players; any other code is skipped so the reader stays aligned.
 */
namespace Briletro
{
    /// <summary>
    /// Decoded block list: the result, the server's cap on blocked players and the blocked players.
    /// </summary>
    public class CommunityContactBlockEvent : EventPacketBase
    {
        public enum ResultType : byte
        {
            Success = 0,
            Failure = 1,
        }

        public ResultType Result;
        public int BlockUpperLimit;
        public CommunityContactBlockParameter[] CharacterList;

        public override EventCode GetEventCode()
        {
            return EventCode.CommunityContactBlock;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            // Codes may come in any order; a field whose code never arrives keeps its default,
            // such as 0 for the cap.
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        // Any byte casts to ResultType, so values other than 0 and 1 pass through
                        // unnamed.
                        Result = (ResultType)reader.ReadByte();
                        break;
                    case 1:
                        BlockUpperLimit = reader.ReadPackInt32();
                        break;
                    case 2:
                        // CharacterList stays null if code 2 is absent.
                        CharacterList = reader.ReadParameterPacketArray<CommunityContactBlockParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
