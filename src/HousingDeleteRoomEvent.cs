/*
 * Parses a room deletion outcome from a single HousingEditResult byte under code 0, using the same
 * read as HousingCreateRoomEvent. Read discards the event code and hands every other parameter
 * code to SkipParameter.
 */
namespace Briletro
{
    public class HousingDeleteRoomEvent : EventPacketBase
    {
        public HousingEditResult Result;

        #region Constructor

        public HousingDeleteRoomEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingDeleteRoom;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var parameterCount = reader.ReadParameterCount();
            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 0:
                        // If code 0 is absent, Result holds the enum's zero value.
                        Result = (HousingEditResult) reader.ReadByte();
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
