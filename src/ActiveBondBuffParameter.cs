/*
 * Decodes an active bond buff: its id (code 0), its point value (code 1) and an expiry moment
 * (code 2), which is read as a nested DateTimePacket. Unknown codes are skipped, so extra fields
 * in the packet do not break decoding.
 */
using UnityEngine;

namespace Briletro
{
    public class ActiveBondBuffParameter : ParameterPacketBase
    {
        public int BondBuffId;
        public int BondPoint;
        public DateTimePacket LimitedAt;
        public ActiveBondBuffParameter()
        {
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
                        BondBuffId = reader.ReadPackInt32();
                        break;
                    case 1:
                        BondPoint = reader.ReadPackInt32();
                        break;
                    case 2:
                        // The nested packet is decoded by the reader's generic helper; LimitedAt
                        // stays null on a new instance if code 2 is missing.
                        LimitedAt = reader.ReadParameterPacket<DateTimePacket>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(3);
            
            
        }

    }
}
