/*
 * Parses a single chat message: a friend id (code 1), one FriendTalkParam (code 12) and the unread
 * count (code 14). It shares codes 1 and 14 with FriendTalkListEvent but reads one message instead
 * of an array. Read discards the event code first and skips unknown codes.
 */
namespace Briletro
{
    public class FriendTalkPushNoticeEvent : EventPacketBase
    {
        /// <summary>
        /// フレンドID
        /// </summary>
        public int FriendId;
        /// <summary>
        /// 会話パラメータ
        /// </summary>
        public FriendTalkParam Talk;
        /// <summary>
        /// フレンドの未読件数
        /// </summary>
        public int UnreadNumber;

        #region Constructor

        public FriendTalkPushNoticeEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FriendTalkPushNotice;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();

            for (var i = 0; i < parameterCount; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 1:
                        FriendId = reader.ReadPackInt32();
                        break;
                    case 12:
                        // Talk stays null if code 12 is missing. If code 12 repeats, only the last
                        // message read is kept.
                        Talk = reader.ReadParameterPacket<FriendTalkParam>();
                        break;
                    case 14:
                        UnreadNumber = reader.ReadPackInt32();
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
