/*
 * Parses a room replacement outcome from one HousingEditResult byte under code 0, the same shape
 * as the create, delete and fix-edit room events. Read discards the event code, walks the
 * parameter count and skips any other code. Without code 0, Result holds the enum's zero value.
 */
namespace Briletro
{
    public class HousingReplaceRoomEvent : EventPacketBase
    {
        public HousingEditResult Result;

        #region Constructor

        public HousingReplaceRoomEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.HousingReplaceRoom;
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
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
        #endregion
    }
}
