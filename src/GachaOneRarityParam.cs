/*
 * Decodes one rarity tier: its weight under code 7 and an array of GachaItemParam under code 8. A
 * GachaLotParam thus nests tiers, which in turn nest items. Write emits only a header and a count
 * of 2.
 */
namespace Briletro
{
	public class GachaOneRarityParam : ParameterPacketBase
	{
		public int RarityWeight;

		public GachaItemParam[] GachaItems;

		public GachaOneRarityParam()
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
				case 7:
					RarityWeight = reader.ReadPackInt32();
					break;
				case 8:
					GachaItems = reader.ReadParameterPacketArray<GachaItemParam>();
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
		}
	}
}
