/*
 * Reassembles a dresser item list that arrives split into pages. A header event announces the page
 * count and page events are collected after it. Once enough pages are held,
 * PopInventoryAllGetEvent joins their item arrays into one ItemDresserListEvent. A new header
 * discards any earlier partial set, and a successful pop clears all state for the next transfer.
 */
namespace Briletro
{
    public class MergingDresserDividedTransEvent
    {
        private DresserDividedTransEvent inventoryBase = null;
        private System.Collections.Generic.List<ItemDresserListDividedTransEvent> itemList = null;

        public MergingDresserDividedTransEvent()
        {
            itemList = new System.Collections.Generic.List<ItemDresserListDividedTransEvent>();

            Clear();
        }

        public void Clear()
        {
            inventoryBase = null;
            itemList.Clear();
        }

        public void OnRecvDresserDividedTransEvent(DresserDividedTransEvent packet)
        {
            // とりあえず
            Clear();

            inventoryBase = packet;
        }

        public void OnRecvItemDresserListDividedTransEvent(ItemDresserListDividedTransEvent packet)
        {
            // ヘッダー受け取る前に受信した場合
            if (inventoryBase == null)
            {
                // Pages that arrive before any header are dropped rather than buffered.
                return;
            }

            // 予定より多いデータ受信
            if (inventoryBase.pageNum <= itemList.Count)
            {
                // Pages beyond the announced count are ignored, so itemList never grows past
                // pageNum.
                return;
            }

            itemList.Add(packet);
        }

        public ItemDresserListEvent PopInventoryAllGetEvent()
        {
            // 分割ヘッダーが来てない
            if (inventoryBase == null)
            {
                return null;
            }

            // 分割ページ数
            int packet_num = inventoryBase.pageNum;

            // 予定していたデータよりまだ足りない
            if (packet_num > itemList.Count)
            {
                return null;
            }

            // 全アイテム数計算
            int all_item_num = 0;
            for (int pageNum = 0; pageNum < packet_num; pageNum++)
            {
                // Pages are joined in arrival order. For example, two pages holding 4 and 3 items
                // give 7 items, with the second page copied starting at offset 4.
                all_item_num += itemList[pageNum].itemDatas.Length;
            }

            ItemDataPacketParameter[] all_item = new ItemDataPacketParameter[all_item_num];

            // アイテム連結
            int offset = 0;
            for (int pageNum = 0; pageNum < packet_num; pageNum++)
            {
                System.Array.Copy(itemList[pageNum].itemDatas, 0, all_item, offset, itemList[pageNum].itemDatas.Length);
                offset += itemList[pageNum].itemDatas.Length;
            }

            // イベント作る
            ItemDresserListEvent packet = new ItemDresserListEvent();
            packet.itemDatas = all_item;

            Clear();

            // ずべて取った
            return packet;
        }
    }
}
