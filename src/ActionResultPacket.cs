/*
 * Decodes an action's result for one target: the target id (code 1), an array of effect entries
 * (code 4) and a chain count (code 9). Each effect entry is decoded by ParameterEffectInfoPacket
 * through the reader's array helper.
 */
namespace Briletro
{
    public class ActionResultPacket : ParameterPacketBase
    {
        public int targetId;
        public ParameterEffectInfoPacket[] effectInfos;
        public int chainCount;

        public ActionResultPacket() { }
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
                        targetId = reader.ReadPackInt32();
                        break;
                    case 4:
                        // If code 4 never appears, effectInfos keeps its previous value, which is
                        // null on a fresh instance.
                        effectInfos = reader.ReadParameterPacketArray<ParameterEffectInfoPacket>();
                        break;
                    case 9:
                        // The chain count arrives as a single byte, so it ranges 0–255 before
                        // being widened into the int field.
                        chainCount = reader.ReadByte();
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
