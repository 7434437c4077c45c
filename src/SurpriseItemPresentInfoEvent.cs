/*
 * Decodes a surprise item present notice: a reason byte (code 0), an item id (1), a stack count
 * (2), a character name string (3), a used item id (4) and a nested reward trade packet (5). Codes
 * are handled in any order and unknown ones are skipped, so fields missing from the packet keep
 * their prior values.
 */
using System.Collections.Generic;

namespace Briletro
{
    public class SurpriseItemPresentInfoEvent : EventPacketBase
    {
        public SurpriseItemPresentReason Reason;
        public int ItemMstId;
        public int Stack;
        public string UserCharacterName;
        public int UseItemMstId;
        public TradePacketParameter rewardParameter;
        
        public override EventCode GetEventCode()
        {
            return EventCode.SurpriseItemPresent;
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
                        Reason = (SurpriseItemPresentReason) reader.ReadByte();
                        break;
                    case 1:
                        ItemMstId = reader.ReadPackInt32();
                        break;
                    case 2:
                        Stack = reader.ReadPackInt32();
                        break;
                    case 3:
                        // The name is the only string field here; it is null on a fresh instance
                        // if code 3 is absent.
                        UserCharacterName = reader.ReadString();
                        break;
                    case 4:
                        UseItemMstId = reader.ReadPackInt32();
                        break;
                    case 5:
                        rewardParameter = reader.ReadParameterPacket<TradePacketParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
