/*
 * Decodes the resurrection choice offered: a mode under code 0, remaining seconds under code 1 and
 * a gem amount under code 2.
 */
namespace Briletro
{
    public class ResurrectionChoicesEvent : EventPacketBase
    {
        public ChoiceMode Choice;
        public int RemainingTimeSec;
        public int needGem;
        
        public override EventCode GetEventCode()
        {
            return EventCode.ResurrectionChoices;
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
                        // The mode is cast from a packed int, so values other than 0 and 1 become
                        // unnamed ChoiceMode members.
                        Choice = (ChoiceMode) reader.ReadPackInt32();
                        break;
                    case 1:
                        RemainingTimeSec = reader.ReadPackInt32();
                        break;
                    case 2:
                        needGem = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }

        /// <summary>
        /// Int-backed to match the ReadPackInt32 cast. An absent code 0 leaves the mode at Stay.
        /// </summary>
        public enum ChoiceMode
        {
            Stay = 0,
            DialogReviveOrNot = 1,
        }
    }
}
