/*
 * Parses a list of master ids under code 0, read as a plain int array through ReadIntArray rather
 * than as nested packets. Read discards the event code and skips any other code. MstIdList stays
 * null if code 0 never arrives.
 */
namespace Briletro
{
    public class HousingFlagListEvent : EventPacketBase
    {
        public int[] MstIdList;

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingFlagList;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        MstIdList = reader.ReadIntArray();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion
    }
}
