/*
 * Decodes story progress as one nested StoryProgressPacket under code 205.
 */
namespace Briletro
{
    public class StoryProgressEvent : EventPacketBase
    {
        public StoryProgressPacket storyProgress;
        
        public override EventCode GetEventCode()
        {
            return EventCode.StoryProgress;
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
                    case 205:
                        // StoryProgressPacket decodes the nested packet itself. storyProgress
                        // stays null on a fresh instance if code 205 is absent, and other codes
                        // are skipped.
                        storyProgress = reader.ReadParameterPacket<StoryProgressPacket>();
                        break;
                    default:
                        reader.SkipParameter();
                        break;
                }
            }
        }
    }
}
