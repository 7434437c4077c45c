/*
 * Holds a bag's capacity and its item list, decoded from code/value parameter pairs. Read fills
 * each field by its parameter code and skips codes it does not know.
 */
namespace Briletro
{
	public class ItemBagPacket : ParameterPacketBase
	{
		public int bagMax;
		public ItemDataPacket[] itemDatas;

		public ItemBagPacket() { }

		public override void Read(NetworkReader reader)
		{
			//---------- Read EventCode ----------
			reader.ReadEventCode();

			//---------- Read Parameters ----------
			int paramCount = reader.ReadParameterCount();
			for (int iParam = 0; iParam < paramCount; ++iParam)
			{
				int code = reader.ReadParameterCode();
				switch (code)
				{
					// Codes 49 and 44 may arrive in either order, and a missing one leaves its
					// field at its default value.
					case 49: this.bagMax = reader.ReadPackInt32(); break;
					case 44: this.itemDatas = reader.ReadParameterPacketArray<ItemDataPacket>(); break;

					default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			//---------- Write Parameters ----------
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(2);
		}
	}
}
