/*
 * Carries one job entry: job id, level and experience as ints under codes 52, 53 and 54. Read and
 * Write use the same codes and types, so an entry written here reads back into the same fields.
 */
namespace Briletro
{
    public class JobListParameter : ParameterPacketBase
    {
        public int JobId;
        public int JobLv;
        public int JobExp;

        public JobListParameter() { }

        // Readメソッド: MessagePackでRead処理を独自に行う
        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 52:
                        this.JobId = reader.ReadPackInt32();
                        break;
                    case 53:
                        this.JobLv = reader.ReadPackInt32();
                        break;
                    case 54:
                        this.JobExp = reader.ReadPackInt32();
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
            // Three pairs are declared and three are written, in the order 52, 53, 54; Read
            // accepts them in any order.
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(3);

            writer.WriteParameterCode(52);
            writer.WriteInt(this.JobId);
            writer.WriteParameterCode(53);
            writer.WriteInt(this.JobLv);
            writer.WriteParameterCode(54);
            writer.WriteInt(this.JobExp);
        }
    }
}
