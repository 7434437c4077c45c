/*
 * Decodes one template slot: an item's unique id, the inventory that holds it, and its nested item
 * data, which ItemDataPacketParameter reads itself. Write sends a header with a zero parameter
 * count.
 */
namespace Briletro
{
	public class EquipTemplate2Parameter : ParameterPacketBase
	{
		public enum InventoryType : byte
		{
			Bag,
			Storage,
			Dresser
		}

		public long itemUniqueId;

		public InventoryType inventType;

		public ItemDataPacketParameter itemData;

		public EquipTemplate2Parameter()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					itemUniqueId = reader.ReadLong();
					break;
				case 1:
					// The byte is cast without a range check, so a value above 2 yields an
					// InventoryType with no named member.
					inventType = (InventoryType)reader.ReadByte();
					break;
				case 2:
					itemData = reader.ReadParameterPacket<ItemDataPacketParameter>();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(0);
		}
	}
}
