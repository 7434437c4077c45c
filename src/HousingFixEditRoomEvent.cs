/*
 * Parses the outcome of fixing a room edit as one HousingEditResult byte under code 0. Read
 * discards the event code, loops over the parameter count and skips all other codes.
 */
namespace Briletro
{
    public class HousingFixEditRoomEvent : EventPacketBase
    {
        public HousingEditResult Result;

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingFixEditRoom;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            int parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        // The byte is cast without checking that it names a defined result.
                        Result = (HousingEditResult)reader.ReadByte();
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
