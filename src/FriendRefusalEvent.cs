/*
 * Parses a friend-refusal event into a friend id (code 1), a request kind (code 12) and a response
 * kind (code 13). Read discards the event code, reads the parameter count and dispatches on each
 * code. Other codes are skipped, and absent codes leave their field at 0.
 */
namespace Briletro
{
    public class FriendRefusalEvent : EventPacketBase
    {
        /// <summary>
        /// フレンドID
        /// </summary>
        public int FriendId;
        /// <summary>
        /// 申請区分
        /// </summary>
        public FriendRequest Request;
        /// <summary>
        /// 回答区分
        /// </summary>
        public FriendResponse Response;

        #region Constructor

        public FriendRefusalEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FriendRefusal;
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
                        // Both kinds arrive as packed ints and are cast to their enums without
                        // checking that the value is a defined member.
                        Request = (FriendRequest) reader.ReadPackInt32();
                        break;
                    case 13:
                        Response = (FriendResponse) reader.ReadPackInt32();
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
