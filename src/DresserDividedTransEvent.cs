namespace Briletro
{
	/// <summary>
	/// Header of a wardrobe item list sent in parts: how many ItemDresserListDividedTransEvent
	/// pages follow. MergingDresserDividedTransEvent joins them.
	/// </summary>
	public class DresserDividedTransEvent : EventPacketBase
	{
		/// <summary>
		/// Number of pages that follow (one byte, as InventoryDividedTransEvent's bagPacketNum).
		/// </summary>
		public byte pageNum;

		public DresserDividedTransEvent()
		{
		}

		public override EventCode GetEventCode()
		{
			return EventCode.DresserDividedTrans;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			var count = reader.ReadParameterCount();
			for (var i = 0; i < count; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 1:
						pageNum = reader.ReadByte();
						break;
					default:
						reader.SkipParameter();
						break;
				}
			}
		}
	}
}
