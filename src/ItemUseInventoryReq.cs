/*
 * Builds the request that uses one inventory item for a character: Write sends the request code,
 * then two parameters, the character id under code 30 and the item's unique id under code 0.
 */
namespace Briletro
{
	/// <summary>
	/// アイテム使用 (the status menu's dyeing item): answered by InventoryUpdateEvent.
	/// </summary>
	public class ItemUseInventoryReq : RequestPacketBase
	{
		public int characterId;
		public long itemUniqueId;

		public ItemUseInventoryReq(int characterId, long itemUniqueId)
		{
			this.characterId = characterId;
			this.itemUniqueId = itemUniqueId;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.ItemUseInventory;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(30);
			writer.WriteInt(characterId);
			writer.WriteParameterCode(0);
			writer.WriteLong(itemUniqueId);
		}
	}
}
