/*
 * Decodes one job record: job id, level and experience as ints under codes 1, 2 and 3. Other codes
 * are skipped. Write emits only the request code and a count of 3.
 */
namespace Briletro
{
    public class JobHistoryParam : ParameterPacketBase
    {
        public int JobId;
        public int JobLv;
        public int JobExp;

        public JobHistoryParam() { }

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
                    // These codes are 1 to 3, while JobListParameter stores the same three fields
                    // under 52 to 54, so the two types do not read each other's data.
                    case 1:
                        this.JobId = reader.ReadPackInt32();
                        break;
                    case 2:
                        this.JobLv = reader.ReadPackInt32();
                        break;
                    case 3:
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
            writer.WriteRequestCode(RequestCode.Parameter);
            writer.WriteParameterCount(3);
        }
    }
}
