namespace Briletro
{
	/// <summary>
	/// ボックスガチャの景品の残り: how many of a prize are left in the box (Stack) out of how many a
	/// full box holds (MaxStack).
	/// </summary>
	public class BoxGachaItemStateParameter : ParameterPacketBase
	{
		public int gachaItemMstId;
		public int Stack;
		public int MaxStack;

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					gachaItemMstId = reader.ReadPackInt32();
					break;
				case 1:
					Stack = reader.ReadPackInt32();
					break;
				case 2:
					MaxStack = reader.ReadPackInt32();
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
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(gachaItemMstId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(Stack);
			writer.WriteParameterCode(2);
			writer.WritePackInt32(MaxStack);
		}
	}
}
