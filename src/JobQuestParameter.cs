/*
 * Describes a job quest: quest id under code 2, job id under code 52 and an offer type byte under
 * code 1. Read decodes all three. Write sends only the quest id and job id with a count of 2.
 */
namespace Briletro
{
    public class JobQuestParameter : ParameterPacketBase
    {
        public int QuestId;
        public int JobId;
        public JobQuestOfferType offerType;

        public JobQuestParameter() { }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                byte parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case 2:
                        this.QuestId = reader.ReadPackInt32();
                        break;
                    case 52:
                        // Code 52 carries a job id here, as it does in JobListParameter.
                        this.JobId = reader.ReadPackInt32();
                        break;
                    case 1:
                        // The byte is cast with no range check, so a value outside
                        // JobQuestOfferType's named members is kept as it is.
                        this.offerType = (JobQuestOfferType)reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        // Writeメソッド
        public override void Write(NetworkWriter writer)
        {
            writer.WriteRequestCode(RequestCode.Parameter);
            // The count of 2 matches the two pairs below, so offerType is not part of the written
            // output.
            writer.WriteParameterCount(2);

            writer.WriteParameterCode(2);
            writer.WriteInt(this.QuestId);
            writer.WriteParameterCode(52);
            writer.WriteInt(this.JobId);
        }
    }
}
