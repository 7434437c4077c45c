namespace Briletro
{
	/// <summary>
	/// ボックスガチャの箱の中身: what is left of each prize in the box, whether the box was emptied
	/// (its completion reward taken) and how many draws the player has left in all.
	/// </summary>
	public class BoxGachaItemListEvent : EventPacketBase
	{
		public int BoxGachaId;
		public bool IsGetComp;
		public BoxGachaItemStateParameter[] ItemStateList = new BoxGachaItemStateParameter[0];
		public int TotalBuyLimitRemain;

		public override EventCode GetEventCode()
		{
			return EventCode.BoxGachaItemList;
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
					BoxGachaId = reader.ReadPackInt32();
					break;
				case 1:
					IsGetComp = reader.ReadBool();
					break;
				case 2:
					ItemStateList = reader.ReadParameterPacketArray<BoxGachaItemStateParameter>();
					break;
				case 3:
					TotalBuyLimitRemain = reader.ReadPackInt32();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
