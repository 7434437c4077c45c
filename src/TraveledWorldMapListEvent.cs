/*
 * Decodes the list of world maps already traveled as an int array under code 1.
 */
namespace Briletro
{
    public class TraveledWorldMapListEvent : EventPacketBase
    {
        public int[] TraveledMapIds;
        
        public override EventCode GetEventCode()
        {
            return EventCode.TraveledWorldMapList;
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
                    case 1:
                        // TraveledMapIds stays null on a fresh instance if code 1 is absent, and
                        // any other code is skipped.
                        TraveledMapIds = reader.ReadIntArray();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
