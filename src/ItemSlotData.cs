namespace Briletro
{
	/// <summary>
	/// 装備スロット1つ: the unique id of the jewel attached to it (0 = empty).
	/// </summary>
	public class ItemSlotData
	{
		public long uniqueId;

		public void FromPacket(ItemSlotBase packet)
		{
			this.uniqueId = packet.JewelUID;
		}
	}
}
