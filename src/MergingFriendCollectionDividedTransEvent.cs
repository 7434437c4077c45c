/*
 * Reassembles a friend list delivered in pages, all carried as FriendCollectionEvent. One event is
 * taken as the header that gives the page count, and later ones are taken as pages.
 * PopFriendCollectionEvent returns null until Header.PageNum pages are held. It then builds a new
 * event whose Friends array joins every page in arrival order and whose FriendUpperLimit comes
 * from the header.
 */
using System.Collections.Generic;

namespace Briletro
{
    public class MergingFriendCollectionDividedTransEvent
    {
        private FriendCollectionEvent _headerPacket = null;
        private List<FriendCollectionEvent> _itemPacket = null;
        
        public MergingFriendCollectionDividedTransEvent()
        {
            _itemPacket = new List<FriendCollectionEvent>();

            Clear();
        }
        
        public void Clear()
        {
            _headerPacket = null;
            _itemPacket.Clear();
        }
        
        public void OnRecvFriendCollectionDividedTransEventHeader(FriendCollectionEvent packet)
        {
            // とりあえず
            Clear();

            // A new header drops the pages gathered for the previous one.
            _headerPacket = packet;
        }

        public void OnRecvFriendCollectionDividedTransEventItem(FriendCollectionEvent packet)
        {
            // ヘッダー受け取る前に受信した場合
            if (_headerPacket == null)
            {
                return;
            }

            // 予定より多いデータ受信
            if (_headerPacket.Header.PageNum <= _itemPacket.Count)
            {
                // Once PageNum pages are held, further pages are ignored.
                return;
            }

            _itemPacket.Add(packet);
        }

        public FriendCollectionEvent PopFriendCollectionEvent()
        {
            // 分割ヘッダーが来てない
            if (_headerPacket == null)
            {
                return null;
            }
            
            // 分割ページ数
            var totalPacketNum = _headerPacket.Header.PageNum;
            
            // 予定していたデータよりまだ足りない
            if (_itemPacket.Count < totalPacketNum)
            {
                return null;
            }

            // 全アイテム数計算
            var allItemNum = 0;
            for (var pageNum = 0; pageNum < totalPacketNum; pageNum++)
            {
                // Counting first lets the merged array be sized exactly. For example, pages of 10,
                // 10 and 3 friends give 23 slots.
                allItemNum += _itemPacket[pageNum].Friends.Length;
            }

            var packet = new FriendCollectionEvent();
            packet.Friends = new FriendParameter[allItemNum];
            packet.FriendUpperLimit = _headerPacket.FriendUpperLimit;
            // The header's operation selects the kind of the merged list. FollowPageNum yields
            // FollowList, and any other operation yields FollowerList.
            if (_headerPacket.Header.Operation == FriendCollectionHeaderOperationCode.FollowPageNum)
            {
                packet.Header = new FriendCollectionHeaderParameter();
                packet.Header.Operation = FriendCollectionHeaderOperationCode.FollowList;
            }
            else
            {
                packet.Header = new FriendCollectionHeaderParameter();
                packet.Header.Operation = FriendCollectionHeaderOperationCode.FollowerList;
            }
            
            // アイテム連結
            var offset = 0;
            // Each page is copied at the running offset, so in the 10/10/3 example the pages land
            // at 0, 10 and 20.
            for (var pageNum = 0; pageNum < totalPacketNum; pageNum++)
            {
                System.Array.Copy(_itemPacket[pageNum].Friends, 0, packet.Friends, offset, _itemPacket[pageNum].Friends.Length);
                offset += _itemPacket[pageNum].Friends.Length;
            }

            // ずべて取った
            return packet;
        }
    }
}
