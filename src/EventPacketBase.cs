/*
 * Base for received events: each subclass reports its event code and decodes itself.
 */
namespace Briletro
{
    public abstract class EventPacketBase
    {
        public abstract EventCode GetEventCode();
        public abstract void Read(NetworkReader reader);
    }
}
