/*
 * Decodes one gacha reward (money, product id, item, quantity and rarity) under codes 2, 6, 4, 5
 * and 17, accepting them in any order. Write emits only a header and a count of 5.
 */
namespace Briletro
{
	public class GachaRewardParam : ParameterPacketBase
	{
		public int RewardMoney;

		public int GameProductId;

		public int RewardItem;

		public int Quantity;

		public RareClass Rarity;

		public GachaRewardParam()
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
				case 2:
					RewardMoney = reader.ReadPackInt32();
					break;
				case 6:
					GameProductId = reader.ReadPackInt32();
					break;
				case 4:
					RewardItem = reader.ReadPackInt32();
					break;
				case 5:
					Quantity = reader.ReadPackInt32();
					break;
				case 17:
					// Rarity arrives as a single byte that is cast straight to RareClass without a
					// range check.
					Rarity = (RareClass)reader.ReadByte();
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
			writer.WriteParameterCount(5);
		}
	}
}
