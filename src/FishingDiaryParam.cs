/*
 * Carries one fish diary entry of four integers through the parameter format. Write emits codes 0
 * to 3 in order, and Read accepts them in any order, skipping unknown codes.
 */
namespace Briletro
{
	public class FishingDiaryParam : ParameterPacketBase
	{
		public int MstFishID;

		public int MaxSize;

		public int MinSize;

		public int FishingCounter;

		public FishingDiaryParam()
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
					MstFishID = reader.ReadPackInt32();
					break;
				case 1:
					MaxSize = reader.ReadPackInt32();
					break;
				case 2:
					MinSize = reader.ReadPackInt32();
					break;
				case 3:
					FishingCounter = reader.ReadPackInt32();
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
			// The count of 4 must match the number of code/value pairs written below, because a
			// reader loops exactly that many times.
			writer.WriteParameterCount(4);
			writer.WriteParameterCode(0);
			writer.WriteInt(MstFishID);
			writer.WriteParameterCode(1);
			writer.WriteInt(MaxSize);
			writer.WriteParameterCode(2);
			writer.WriteInt(MinSize);
			writer.WriteParameterCode(3);
			writer.WriteInt(FishingCounter);
		}
	}
}
