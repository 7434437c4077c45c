/*
 * Decodes a lot as an array of per-rarity entries under code 9, and each entry reads its own
 * nested items; any other code is skipped. Write emits only a header and a count of 1.
 */
namespace Briletro
{
	public class GachaLotParam : ParameterPacketBase
	{
		public GachaOneRarityParam[] GachaRaritys;

		public GachaLotParam()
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
				case 9:
					GachaRaritys = reader.ReadParameterPacketArray<GachaOneRarityParam>();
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
			writer.WriteParameterCount(1);
		}
	}
}
