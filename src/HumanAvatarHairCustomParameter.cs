/*
 * Carries a hair setup (hair id, adjustment ints, main colour, shade add colour and sub colours)
 * as five tagged parameters with codes 0 to 4. The two int arrays go through WriteIntArray and
 * ReadIntArray.
 */
namespace Briletro
{
	public class HumanAvatarHairCustomParameter : ParameterPacketBase
	{
		public int hairId;

		public int[] hairAdjusts;

		public int hairColor;

		public int hairShadeAddColor;

		public int[] hairSubColors;

		public HumanAvatarHairCustomParameter()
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
					hairId = reader.ReadPackInt32();
					break;
				case 1:
					hairAdjusts = reader.ReadIntArray();
					break;
				case 2:
					hairColor = reader.ReadPackInt32();
					break;
				case 3:
					hairShadeAddColor = reader.ReadPackInt32();
					break;
				case 4:
					hairSubColors = reader.ReadIntArray();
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
			writer.WriteParameterCode(0);
			writer.WriteInt(hairId);
			writer.WriteParameterCode(1);
			// Both arrays must be non-null before Write because their Length is read. Each array
			// is written whole from index 0, and an empty one passes a length of 0.
			writer.WriteIntArray(hairAdjusts, 0, hairAdjusts.Length);
			writer.WriteParameterCode(2);
			writer.WriteInt(hairColor);
			writer.WriteParameterCode(3);
			writer.WriteInt(hairShadeAddColor);
			writer.WriteParameterCode(4);
			writer.WriteIntArray(hairSubColors, 0, hairSubColors.Length);
		}
	}
}
