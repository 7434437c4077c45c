/*
 * Receives a skill replacement: the used skill id under code 1 and the added skill id under code
 * 2. Read takes the code/value pairs in any order and skips any other code. A code missing from
 * the packet leaves its field at 0 on a new instance.
 */
namespace Briletro
{
    public class ActionReplaceSkillPacket : ParameterPacketBase
    {
        public int usedSkillId;
        public int addSkillId;

        public ActionReplaceSkillPacket() { }
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            int parameterCount = reader.ReadParameterCount();

            // With a count of 0, neither field is assigned.
            for (int i = 0; i < parameterCount; i++)
            {
                int parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 1:
                        usedSkillId = reader.ReadPackInt32();
                        break;
                    case 2:
                        addSkillId = reader.ReadPackInt32();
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
