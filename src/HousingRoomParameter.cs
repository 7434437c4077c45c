/*
 * Carries a housing room as nine tagged parameters with codes 0 to 8: its id, the array of placed
 * objects, four surface type ids, bgm, grade and name. Placed objects go through
 * WriteParameterPacketArray and ReadParameterPacketArray, so each HousingEditObjectParameter
 * writes and reads itself.
 */
namespace Briletro
{
	public class HousingRoomParameter : ParameterPacketBase
	{
		public long RoomId;

		public HousingEditObjectParameter[] ObjectDatas;

		public int CeilingTypeId;

		public int FloorTypeId;

		public int WallTypeId;

		public int LandscapeTypeId;

		public int BgmId;

		public byte RoomGrade;

		public string RoomName;

		public HousingRoomParameter()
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
					RoomId = reader.ReadLong();
					break;
				case 1:
					ObjectDatas = reader.ReadParameterPacketArray<HousingEditObjectParameter>();
					break;
				case 2:
					// The four surface type ids are read as single bytes, so after Read each holds
					// 0 to 255, while Write sends each of them with WriteInt.
					CeilingTypeId = reader.ReadByte();
					break;
				case 3:
					FloorTypeId = reader.ReadByte();
					break;
				case 4:
					WallTypeId = reader.ReadByte();
					break;
				case 5:
					LandscapeTypeId = reader.ReadByte();
					break;
				case 6:
					BgmId = reader.ReadPackInt32();
					break;
				case 7:
					RoomGrade = reader.ReadByte();
					break;
				case 8:
					RoomName = reader.ReadString();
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
			writer.WriteParameterCount(9);
			writer.WriteParameterCode(0);
			writer.WriteLong(RoomId);
			writer.WriteParameterCode(1);
			// ObjectDatas must be non-null because its Length is read. The whole array is written,
			// starting from index 0.
			writer.WriteParameterPacketArray(ObjectDatas, 0, ObjectDatas.Length);
			writer.WriteParameterCode(2);
			writer.WriteInt(CeilingTypeId);
			writer.WriteParameterCode(3);
			writer.WriteInt(FloorTypeId);
			writer.WriteParameterCode(4);
			writer.WriteInt(WallTypeId);
			writer.WriteParameterCode(5);
			writer.WriteInt(LandscapeTypeId);
			writer.WriteParameterCode(6);
			writer.WriteInt(BgmId);
			writer.WriteParameterCode(7);
			writer.WriteByte(RoomGrade);
			writer.WriteParameterCode(8);
			writer.WriteString(RoomName);
		}
	}
}
