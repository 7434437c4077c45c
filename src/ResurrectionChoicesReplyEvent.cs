/*
 * Decodes the reply to a resurrection choice: a result code under code 0 and the gem count
 * afterward under code 1.
 */
namespace Briletro
{
    public class ResurrectionChoicesReplyEvent : EventPacketBase
    {
        public ResultEnum Result;
        public int AfterGem;
        
        public override EventCode GetEventCode()
        {
            return EventCode.ResurrectionChoicesReply;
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
                        // Cast from a packed int without any range check.
                        Result = (ResultEnum) reader.ReadPackInt32();
                        break;
                    case 1:
                        AfterGem = reader.ReadPackInt32();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Members start at 1, so a Result left at its default 0 after a missing code 0 matches no
        /// member. Compare against Success rather than testing for nonzero.
        /// </summary>
        public enum ResultEnum
        {
            Success = 1,
            FailureUnknown = 2,
            FailureGemShortage = 3,
            FailureAlreadyRevived = 4,
            FailureFreeResurrectionShortage = 5,
            WebApiIsBusy = 6,
            WebApiFail = 7,
            FailureItemShortage = 8,
        }
    }
}
