/*
 * Decodes the outcome of a jewel refining request as one result byte under code 0.
 */
namespace Briletro
{
    public class RefiningJewelEvent : EventPacketBase
    {
        public RefiningJewelResult Result;
        
        public override EventCode GetEventCode()
        {
            return EventCode.RefiningJewel;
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
                        // If code 0 is absent, Result stays 0, which is UpRateFailure, not
                        // Success.
                        Result = (RefiningJewelResult) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Byte-backed so the single byte read casts directly; values above 4 become unnamed
        /// members.
        /// </summary>
        public enum RefiningJewelResult : byte
        {
            UpRateFailure = 0,
            Success = 1,
            Failure = 2,
            NotFoundItem = 3,
            NotHaveMoney = 4,
        }
    }
}
