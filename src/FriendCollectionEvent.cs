/*
 * Parses a friend-list event into a header (code 0), an array of FriendParameter (code 8) and a
 * friend cap (code 9). Read discards the event code, loops over the announced parameter count and
 * sends unknown codes to SkipParameter.
 */
namespace Briletro
{
    public class FriendCollectionEvent : EventPacketBase
    {
        /// <summary>
        /// フレンドリストパケットが分割する基準
        /// </summary>
        public const int PacketLimit = 100;

        /// <summary>
        /// YourFriendList情報のコントロールデータ
        /// </summary>
        public FriendParameter[] Friends;

        /// <summary>
        /// フレンド上限値
        /// </summary>
        public int FriendUpperLimit;

        /// <summary>
        /// フレンドリストパケットのヘッダー情報
        /// </summary>
        public FriendCollectionHeaderParameter Header;

        #region Constructor

        public FriendCollectionEvent() : base()
        {
        }

        #endregion

        #region Public Members

        public override EventCode GetEventCode()
        {
            return EventCode.FriendCollection;
        }

        public override void Read(NetworkReader reader)
        {
            reader.ReadEventCode();

            var count = reader.ReadParameterCount();
            for (var i = 0; i < count; i++)
            {
                switch (reader.ReadParameterCode())
                {
                    case 8:
                        // A second code 8 in the same packet replaces the array rather than
                        // appending to it. Without code 8, Friends stays null.
                        Friends = reader.ReadParameterPacketArray<FriendParameter>();
                        break;
                    case 9:
                        FriendUpperLimit = reader.ReadPackInt32();
                        break;
                    case 0:
                        Header = reader.ReadParameterPacket<FriendCollectionHeaderParameter>();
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
