/*
 * Decodes the reply to a quest operation: the quest category (code 1), the quest id (code 2), the
 * operation performed (code 4), its result (code 5) and a raw byte array (code 10). Enum fields
 * are cast straight from single bytes, and any code not listed is skipped.
 */
namespace Briletro
{
    public class QuestOperationEvent : EventPacketBase
    {
        public QuestCategory Category;
        public int QuestId;
        public QuestOperation OpCode;
        public OperationResult Result;
        public byte[] WayPassage;
        
        public override EventCode GetEventCode()
        {
            return EventCode.QuestOperation;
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
                    case 1:
                        Category = (QuestCategory) reader.ReadByte();
                        break;
                    case 2:
                        QuestId = reader.ReadPackInt32();
                        break;
                    case 4:
                        OpCode = (QuestOperation) reader.ReadByte();
                        break;
                    case 5:
                        Result = (OperationResult) reader.ReadByte();
                        break;
                    case 10:
                        // WayPassage is kept as raw bytes; it stays null on a fresh instance if
                        // code 10 is missing.
                        WayPassage = reader.ReadByteArray();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
