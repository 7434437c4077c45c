/*
 * Parses an array of HousingEditRoomParameter under code 0 into roomParameter, and GetEventCode
 * reports EventCode.RoomsData. Read discards the event code, walks the parameter count and skips
 * other codes. roomParameter stays null if code 0 never arrives.
 */
namespace Briletro
{
    public class HousingRoomsDataEvent : EventPacketBase
    {
        public HousingEditRoomParameter[] roomParameter;

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.RoomsData;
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
                        roomParameter = reader.ReadParameterPacketArray<HousingEditRoomParameter>();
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
