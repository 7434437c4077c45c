/*
 * Decodes one gacha prize entry (money, item, quantity and weight) from codes 2, 4, 5 and 6. Write
 * emits only the header and a count of 4, with no parameters following.
 */
namespace Briletro
{
	public class GachaItemParam : ParameterPacketBase
	{
		public int RewardMoney;

		public int RewardItem;

		public int Quantity;

		public int RewardWeight;

		public GachaItemParam()
		{
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			// Code 3 has no case and is skipped like any other unknown code.
			int num = reader.ReadParameterCount();
			for (int i = 0; i < num; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 2:
					RewardMoney = reader.ReadPackInt32();
					break;
				case 4:
					RewardItem = reader.ReadPackInt32();
					break;
				case 5:
					Quantity = reader.ReadPackInt32();
					break;
				case 6:
					RewardWeight = reader.ReadPackInt32();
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
			writer.WriteParameterCount(4);
		}
	}
}
