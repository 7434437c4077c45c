/*
 * Holds one card battle effect, an elemental type and a byte value, and reads or writes them as
 * parameter codes 0 and 1. AlstCardBattleActionParameter decodes and encodes it as an array
 * element under that class's code 2.
 */
using UnityEngine;

namespace Briletro
{
    public class AlstCardBattleActionEffectParameter : ParameterPacketBase
    {
        public AlstCardElementalType elementalType;
        public byte value;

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
                        // The type travels as one byte and is cast back without a range check, so
                        // an undefined byte becomes an unnamed enum value.
                        elementalType = (AlstCardElementalType) reader.ReadByte();
                        break;
                    case 1:
                        value = reader.ReadByte();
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
            
            writer.WriteParameterCode(0);
            writer.WriteByte((byte) elementalType);
            
            writer.WriteParameterCode(1);
            writer.WriteByte(value);
        }
    }
}
