/*
 * Carries one accessory standard position value and converts it to and from the parameter-coded
 * wire format. Read walks the code/value pairs and keeps only code 0; Write emits that same single
 * pair under code 0.
 */
using System;

namespace Briletro
{
    public class AccessoryStandardPositionParameter : ParameterPacketBase
    {
        public AccessoryStandardPositionType Type;

        public AccessoryStandardPositionParameter()
        {
        }

        public AccessoryStandardPositionParameter(AccessoryStandardPositionType type)
        {
            Type = type;
        }

        public override void Read(NetworkReader reader)
        {
            // The leading code is consumed but not stored, so the parameter count can be read
            // next.
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 0:
                        Type = (AccessoryStandardPositionType) reader.ReadByte();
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
            writer.WriteParameterCount(1);
            
            writer.WriteParameterCode(0);
            // The enum goes out as a single byte, and Read casts that byte back to the enum.
            writer.WriteByte((byte) Type);
        }
    }
}
