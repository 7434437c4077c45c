/*
 * Parses a friend chat history: a friend id (code 1), an array of FriendTalkParam (code 13) and an
 * unread count (code 14). Read discards the event code, loops over the parameter count and skips
 * unmatched codes. TalkList stays null when code 13 is absent.
 */
namespace Briletro
{
    public class FriendTalkListEvent : EventPacketBase
    {
        /// <summary>
        /// フレンドID
        /// </summary>
        public int FriendId;
        /// <summary>
        /// 会話パラメータリスト
        /// </summary>
        public FriendTalkParam[] TalkList;
        /// <summary>
        /// フレンドの未読件数
        /// </summary>
        public int UnreadNumber;

        #region Constructor

        public FriendTalkListEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FriendTalkList;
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
                    case 13:
                        // This event reads an array under code 13. FriendRefusalEvent reads a
                        // packed int under code 13, and FriendTalkPushNoticeEvent reads a single
                        // FriendTalkParam under code 12, so codes must be matched per event class.
                        TalkList = reader.ReadParameterPacketArray<FriendTalkParam>();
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
