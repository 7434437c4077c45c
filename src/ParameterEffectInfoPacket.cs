/*
 * Decodes one effect entry inside an action result: a type, an index, two values, and critical and
 * weak markers. The parameter codes do not follow field order (type 2, value1 3, value2 5, index
 * 6, critical 7, weak 8). Any other code, such as 0, 1 or 4, falls through to the skip branch.
 */
namespace Briletro
{
    public class ParameterEffectInfoPacket : ParameterPacketBase
    {
        public int type;
        public int index;
        public int value1;
        public int value2;
        public int critical;
        public int weak;

        public ParameterEffectInfoPacket() { }
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();

            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 2:
                        type = reader.ReadPackInt32();
                        break;
                    case 6:
                        index = reader.ReadPackInt32();
                        break;
                    case 3:
                        value1 = reader.ReadPackInt32();
                        break;
                    case 5:
                        value2 = reader.ReadPackInt32();
                        break;
                    case 7:
                        // critical and weak arrive as single bytes, so they range 0–255 once
                        // widened into int.
                        critical = reader.ReadByte();
                        break;
                    case 8:
                        weak = reader.ReadByte();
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
            writer.WriteParameterCount(6);
            
            
        }

    }
}
