namespace Briletro
{
	/// <summary>
	/// ボックスガチャの景品とその数: a prize of the box (its unique id in the lineup) and how many
	/// of it were drawn.
	/// </summary>
	public class BoxGachaItemMstIdWithStackParameter : ParameterPacketBase
	{
		public int gachaItemMstId;
		public int Stack;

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
				default:
					reader.SkipParameter();
					break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			writer.WriteParameterCount(2);
			writer.WriteParameterCode(0);
			writer.WritePackInt32(gachaItemMstId);
			writer.WriteParameterCode(1);
			writer.WritePackInt32(Stack);
		}
	}
}
