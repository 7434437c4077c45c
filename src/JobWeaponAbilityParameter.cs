/*
 * Carries one weapon ability entry: group id, effect id and category id as ints under codes 0, 1
 * and 2. Read and Write use the same codes, so an entry written here reads back into the same
 * fields, and unknown codes are skipped on read.
 */
namespace Briletro
{
    public class JobWeaponAbilityParameter : ParameterPacketBase
    {
        public int abilityGroupId;
        public int abilityEffectId;
        public int abilityCategoryId;

        public JobWeaponAbilityParameter() { }

        // Readメソッド: MessagePackでRead処理を独自に行う
        public override void Read(NetworkReader reader)
        {
            // The leading event code is read and discarded, so the reader must be positioned at
            // the start of this packet.
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 0:
                        // Each id is a packed int; a code that appears twice keeps only its last
                        // value.
                        this.abilityGroupId = reader.ReadPackInt32();
                        break;
                    case 1:
                        this.abilityEffectId = reader.ReadPackInt32();
                        break;
                    case 2:
                        this.abilityCategoryId = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド: MessagePackでWrite処理を独自に行う
        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // Three pairs are declared and three are written; the count must change if a field is
            // added here.
            writer.WriteParameterCount(3);

            writer.WriteParameterCode(0);
            writer.WriteInt(this.abilityGroupId);
            writer.WriteParameterCode(1);
            writer.WriteInt(this.abilityEffectId);
            writer.WriteParameterCode(2);
            writer.WriteInt(this.abilityCategoryId);
        }
    }
}
