/*
 * Decodes a treasure hunt reply: the operation, its result, a treasure map id, the map item set,
 * and reward and cost trade packets. Unlike the other events, it names its parameter codes through
 * a private enum and switches on the cast code. Adding a field therefore means adding both an enum
 * member and a case.
 */
namespace Briletro
{
    public  class TreasureHuntEvent : EventPacketBase
    {
        public TreasureHuntOperationCode Operation;
        public TreasureHuntOperationResult Result;
        public int TreasureMapId;
        public int SettingMapItemId;
        public TradePacketParameter RewardTradeParam;
        public TradePacketParameter CostTradeParam;
        
        public override EventCode GetEventCode()
        {
            return EventCode.TreasureHunt;
        }
        
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                // Casting an int to the enum never fails. A code with no named member, such as 6,
                // reaches the default branch and is skipped.
                switch ((ParameterCode)parameterCode)
                {
                    case ParameterCode.Operation:
                        Operation = (TreasureHuntOperationCode) reader.ReadByte();
                        break;
                    case ParameterCode.Result:
                        Result = (TreasureHuntOperationResult) reader.ReadByte();
                        break;
                    case ParameterCode.TreasureMapId:
                        TreasureMapId = reader.ReadPackInt32();
                        break;
                    case ParameterCode.SettingMapItemId:
                        SettingMapItemId = reader.ReadPackInt32();
                        break;
                    case ParameterCode.RewardTradeParameter:
                        RewardTradeParam = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    case ParameterCode.CostTradeParameter:
                        CostTradeParam = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        /// <summary>
        /// Member order is not code order: SettingMapItemId is 5 though it is listed last, and the
        /// switch cases follow field order rather than value.
        /// </summary>
        enum ParameterCode : int
        {
            Operation = 0,
            Result = 1,
            TreasureMapId = 2,
            RewardTradeParameter = 3,
            CostTradeParameter = 4,
            SettingMapItemId = 5,
        }
    }
}
