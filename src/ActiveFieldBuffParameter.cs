/*
 * Decodes an active field buff as an id under code 1 and remaining seconds under code 2, and skips
 * any other code. Codes start at 1 here, so a pair using code 0 lands in the skip branch.
 */
using UnityEngine;

namespace Briletro
{
    public class ActiveFieldBuffParameter : ParameterPacketBase
    {
        public int FieldBuffId;
        public int RemainingTimeSec;

        public ActiveFieldBuffParameter() {}

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            // Each pass handles one code/value pair, and fields absent from the packet keep their
            // prior values.
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 1:
                        FieldBuffId = reader.ReadPackInt32();
                        break;
                    case 2:
                        RemainingTimeSec = reader.ReadPackInt32();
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
            writer.WriteParameterCount(2);
        }

    }
}
