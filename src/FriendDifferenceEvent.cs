/*
 * Parses an event holding one FriendParameter under code 3. Read discards the event code, walks
 * the parameter count and skips any other code. Friend stays null if code 3 is missing.
 */
namespace Briletro
{
    public class FriendDifferenceEvent : EventPacketBase
    {
        /// <summary>
        /// 自分のフレンド情報
        /// </summary>
        public FriendParameter Friend;

        #region Constructor

        public FriendDifferenceEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FriendDifference;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 3:
                        // Here code 3 is a nested packet, while InventoryAllGetEvent reads code 3
                        // as a packed int, so codes only have meaning within one event class.
                        Friend = reader.ReadParameterPacket<FriendParameter>();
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
