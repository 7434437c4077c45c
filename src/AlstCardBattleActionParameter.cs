/*
 * Describes one card battle action: a character id, a victories count and an array of effect
 * entries. Read fills them from codes 0, 1 and 2 in any order. Write emits the same three codes
 * and nests each effect through AlstCardBattleActionEffectParameter.
 */
namespace Briletro
{
    public class AlstCardBattleActionParameter : ParameterPacketBase
    {
        public int characterId;
        public byte victoriesCount;
        public AlstCardBattleActionEffectParameter[] effect;

        public AlstCardBattleActionParameter()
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
                        characterId = reader.ReadPackInt32();
                        break;
                    case 1:
                        // victoriesCount is one byte on the wire, which limits it to 0–255.
                        victoriesCount = reader.ReadByte();
                        break;
                    case 2:
                        effect = reader.ReadParameterPacketArray<AlstCardBattleActionEffectParameter>();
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

            writer.WriteParameterCode(0);
            writer.WriteInt(characterId);

            writer.WriteParameterCode(1);
            writer.WriteByte(victoriesCount);
            
            writer.WriteParameterCode(2);
            // Writes the whole array, from index 0 for effect.Length items; effect must be
            // non-null here, or reading Length throws.
            writer.WriteParameterPacketArray(effect, 0, effect.Length);
        }
    }
}
