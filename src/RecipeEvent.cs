/*
 * Decodes one recipe: its id (code 235), what is gained (code 72) and what is lost (code 73) as
 * nested TradePacketParameter packets, and a time in minutes (code 228). Codes 72 and 73 are the
 * same ones TradeEvent uses for its gain and loss.
 */
namespace Briletro
{
    public class RecipeEvent : EventPacketBase
    {
        public int recipeId;
        public TradePacketParameter tradeGet;
        public TradePacketParameter tradeLose;
        public int timeMinute;
        
        public override EventCode GetEventCode()
        {
            return EventCode.Recipe;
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
                    case 235:
                        recipeId = reader.ReadPackInt32();
                        break;
                    case 72:
                        // Both trade packets use the same type, so only the parameter code tells
                        // gain from loss.
                        tradeGet = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 73:
                        tradeLose = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 228:
                        timeMinute = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
