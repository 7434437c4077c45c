/*
 * Decodes one rotation step of a gacha: its id, cost number and continuation under codes 0, 1 and
 * 2. Write emits only a header and a count of 3.
 */
namespace Briletro
{
	public class GachaRotationPatternParameter : ParameterPacketBase
	{
		public int rotationId;

		public int costNumber;

		public int continuation;

		public GachaRotationPatternParameter()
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
				case 0:
					rotationId = reader.ReadPackInt32();
					break;
				case 1:
					// Cost number and continuation are read as single bytes and widened to int, so
					// each always lands in 0 to 255.
					costNumber = reader.ReadByte();
					break;
				case 2:
					continuation = reader.ReadByte();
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
		}
	}
}
