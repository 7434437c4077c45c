/*
 * Parses the result of creating a housing room: a HousingEditResult byte under code 0 and the
 * affected room id under code 1. Read discards the event code, loops over the parameter count and
 * skips other codes.
 */
namespace Briletro
{
    public class HousingCreateRoomEvent : EventPacketBase
    {
        public HousingEditResult Result;
        public int UpdateRoomId;

        #region Constructor

        public HousingCreateRoomEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingCreateRoom;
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
                        Result = (HousingEditResult) reader.ReadByte();
                        break;
                    case 1:
                        // UpdateRoomId stays 0 when code 1 is absent, which a reader cannot tell
                        // apart from a 0 that was sent.
                        UpdateRoomId = reader.ReadPackInt32();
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
