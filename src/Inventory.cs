namespace Briletro
{
	/// <summary>
	/// インベントリ: the item bag and the currencies of the user.
	/// </summary>
	public class Inventory
	{
		public ItemBag bag = new ItemBag();
		//! ゼニー
		public Wallet gold = new Wallet();
		public Wallet kariGold = new Wallet();
		public Wallet likePoint = new Wallet();

		/// <summary>
		/// 全体取得: replaces the bag and the currencies with what the server sent.
		/// </summary>
		public void FromPacket(InventoryAllGetEvent packet)
		{
			if (packet.bag != null)
			{
				this.bag.FromPacket(packet.bag);
			}
			this.gold.Set(packet.gold);
			this.kariGold.Set(packet.kariGold);
			this.likePoint.Set(packet.likePoint);
		}

		//! 全体取得の受信 (after the login): the field hands it here.
		public void OnRecvInventoryAllGetEvent(InventoryAllGetEvent packet)
		{
			FromPacket(packet);
		}
	}
}
