namespace Briletro
{
	/// <summary>
	/// ボックスガチャを引いた結果: the prizes put in the bag and in the storage, and the completion
	/// reward of an emptied box (bag or storage; all zero when the box is not complete).
	/// </summary>
	public class BoxGachaItemGetEvent : EventPacketBase
	{
		public BoxGachaItemGetResult Result;
		public BoxGachaItemMstIdWithStackParameter[] GetBagItem = new BoxGachaItemMstIdWithStackParameter[0];
		public BoxGachaItemMstIdWithStackParameter[] GetStorageItem = new BoxGachaItemMstIdWithStackParameter[0];
		public TradePacketParameter GetBagCompleteItem = new TradePacketParameter();
		public TradePacketParameter GetStorageCompleteItem = new TradePacketParameter();

		public override EventCode GetEventCode()
		{
			return EventCode.BoxGachaItemGet;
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
					Result = (BoxGachaItemGetResult)reader.ReadByte();
					break;
				case 1:
					GetBagItem = reader.ReadParameterPacketArray<BoxGachaItemMstIdWithStackParameter>();
					break;
				case 2:
					GetStorageItem = reader.ReadParameterPacketArray<BoxGachaItemMstIdWithStackParameter>();
					break;
				case 3:
					GetBagCompleteItem = reader.ReadParameterPacket<TradePacketParameter>();
					break;
				case 4:
					GetStorageCompleteItem = reader.ReadParameterPacket<TradePacketParameter>();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
