/*
 * Decodes a trade reply: a response byte (code 1), a trade type (71), a trade id (70), a sub id
 * (76), and the gained and lost items as nested TradePacketParameter packets (72 and 73). Codes 72
 * and 73 carry the same meaning as in RecipeEvent.
 */
namespace Briletro
{
    public class TradeEvent : EventPacketBase
    {
        public TradeEventResponseCode responseCode;
        public TradeType tradeType;
        public int tradeId;
        public int tradeSubId;
        public TradePacketParameter tradeGet;
        public TradePacketParameter tradeLose;
        
        public override EventCode GetEventCode()
        {
            return EventCode.Trade;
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
                        // The response code is a single byte, while tradeType below is cast from a
                        // packed int.
                        responseCode = (TradeEventResponseCode) reader.ReadByte();
                        break;
                    case 71:
                        tradeType = (TradeType) reader.ReadPackInt32();
                        break;
                    case 70:
                        tradeId = reader.ReadPackInt32();
                        break;
                    case 76:
                        tradeSubId = reader.ReadPackInt32();
                        break;
                    case 72:
                        // Gain and loss share a type and differ only by code, 72 versus 73.
                        tradeGet = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case 73:
                        tradeLose = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
