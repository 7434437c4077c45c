/*
 * Rebuilds a full inventory from a split transfer. A header event carries the currency totals, the
 * bag limit and the number of bag pages, and each bag page carries part of the item list.
 * PopInventoryAllGetEvent returns null until bagPacketNum pages are held. It then joins their
 * items into one bag, copies the header's currency fields into an InventoryAllGetEvent and clears
 * state.
 */
namespace Briletro
{
    public class MergingInventoryDividedTransEvent
    {
        private InventoryDividedTransEvent inventory_base = null;
        private System.Collections.Generic.List<ItemBagDividedTransEvent> bag_list = null;

        public MergingInventoryDividedTransEvent()
        {
            bag_list = new System.Collections.Generic.List<ItemBagDividedTransEvent>();

            Clear();
        }

        public void Clear()
        {
            inventory_base = null;
            bag_list.Clear();
        }

        public void OnRecvInventoryDividedTransEvent(InventoryDividedTransEvent packet)
        {
            // とりあえず
            Clear();

            inventory_base = packet;
        }

        public void OnRecvItemBagDividedTransEvent(ItemBagDividedTransEvent packet)
        {
            // ヘッダー受け取る前に受信した場合
            if (inventory_base == null)
            {
                // Bag pages seen before a header are dropped.
                return;
            }

            // 予定より多いデータ受信
            if (inventory_base.bagPacketNum <= bag_list.Count)
            {
                // Pages beyond bagPacketNum are discarded, so bag_list is never longer than that
                // count.
                return;
            }

            bag_list.Add(packet);
        }

        public InventoryAllGetEvent PopInventoryAllGetEvent()
        {
            // 分割ヘッダーが来てない
            if (inventory_base == null)
            {
                return null;
            }

            // 分割カバン数
            int bag_packet_num = inventory_base.bagPacketNum;

            // 予定していたデータよりまだ足りない
            if (bag_packet_num > bag_list.Count)
            {
                return null;
            }

            // 全アイテム数計算
            int all_item_num = 0;
            // For example, three pages holding 2, 5 and 0 items give 7 slots. The copy loop below
            // places them at offsets 0, 2 and 7.
            for (int bag_num = 0; bag_num < bag_packet_num; bag_num++)
            {
                all_item_num += bag_list[bag_num].itemDatas.Length;
            }

            // ひとつのバッグにする作業
            ItemBagPacketParameter bag = new ItemBagPacketParameter();
            // bagMax comes from the header, not from any page.
            bag.bagMax = inventory_base.bagMax;
            bag.itemDatas = new ItemDataPacketParameter[all_item_num];

            // アイテム連結
            int offset = 0;
            for (int bag_num = 0; bag_num < bag_packet_num; bag_num++)
            {
                System.Array.Copy(bag_list[bag_num].itemDatas, 0, bag.itemDatas, offset, bag_list[bag_num].itemDatas.Length);
                offset += bag_list[bag_num].itemDatas.Length;
            }

            // イベント作る
            InventoryAllGetEvent packet = new InventoryAllGetEvent();
            packet.bag = bag;
            packet.gold = inventory_base.gold;
            packet.kariGold = inventory_base.kariGold;
            packet.gem = inventory_base.gem;
            packet.likePoint = inventory_base.likePoint;
            packet.casinoMedal = inventory_base.casinoMedal;

            // Because state is cleared after building, the next call returns null until a new
            // header and its pages arrive.
            Clear();

            // ずべて取った
            return packet;
        }
    }
}
