/*
 * Parses a single boolean outcome under code 0 after discarding the event code, and sends other
 * codes to SkipParameter. Result defaults to false, so a packet without code 0 reads the same as
 * one that reports false.
 */
namespace Briletro
{
    public class HousingFlagUnLockEvent : EventPacketBase
    {
        public bool Result;

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingFlagUnLock;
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
                        Result = reader.ReadBool();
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
