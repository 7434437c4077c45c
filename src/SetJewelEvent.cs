/*
 * Decodes the outcome of setting a jewel as one result byte under code 0.
 */
namespace Briletro
{
    public class SetJewelEvent : EventPacketBase
    {
        public SetJewelResult Result;
        
        public override EventCode GetEventCode()
        {
            return EventCode.SetJewel;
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
                        // An absent code 0 leaves Result at 0, which is Failure.
                        Result = (SetJewelResult) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        
        /// <summary>
        /// Byte-backed so the byte read casts directly; any byte other than 0 or 1 becomes an
        /// unnamed value.
        /// </summary>
        public enum SetJewelResult : byte
        {
            Failure = 0,
            Success = 1,
        }
    }
}
