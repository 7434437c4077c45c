/*
 * Decodes a room search result as an array of CharacterSimpleParameter entries under code 0; other
 * codes are skipped.
 */
namespace Briletro
{
    public class SearchRoomListEvent : EventPacketBase
    {
        public CharacterSimpleParameter[] CharacterDatas;
        
        public override EventCode GetEventCode()
        {
            return EventCode.SearchRoomList;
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
                        // Each entry is decoded by CharacterSimpleParameter, and CharacterDatas
                        // stays null on a fresh instance if code 0 is absent.
                        CharacterDatas = reader.ReadParameterPacketArray<CharacterSimpleParameter>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
