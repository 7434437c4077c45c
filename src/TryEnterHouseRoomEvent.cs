/*
 * Decodes the result of trying to enter a house room: one byte under code 0, cast to
 * EnterHouseRoomResult.
 */
namespace Briletro
{
    public class TryEnterHouseRoomEvent : EventPacketBase
    {
        public EnterHouseRoomResult Result;
        
        public override EventCode GetEventCode()
        {
            return EventCode.TryEnterHouseRoom;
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
                        // An absent code 0 leaves Result at its default 0, and other codes are
                        // skipped.
                        Result = (EnterHouseRoomResult) reader.ReadByte();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
