/*
 * Carries one room's settings over the network as numbered parameters. Write always sends all
 * fourteen fields with codes 0 to 13 in field order. Read takes them back by code, in whatever
 * order and number they arrive.
 */
namespace Briletro
{
	/// <summary>
	/// One room of a house (EnterRoomEvent, HousingRoomsDataEvent): its id, place in the house
	/// (floor, number; the entrance room is the way in from outside), grade, name, the models of
	/// its parts, its music, who may enter, the sizes unlocked and its points.
	/// </summary>
	public class HousingEditRoomParameter : ParameterPacketBase
	{
		public int RoomId;
		public int Floor;
		public int Number;
		public bool EntranceRoom;
		public byte RoomGrade;
		public string RoomName;
		public int FloorTypeId;
		public int WallTypeId;
		public int CeilingTypeId;
		public int LandscapeTypeId;
		public int BgmId;
		public HousingEnterFlag EnterFlag;
		public HousingRoomSizeFlag UnlockRoomSizeFlag;
		public int RoomPoint;

		public HousingEditRoomParameter() { }

		/// <summary>
		/// Reads a count, then that many code and value pairs in any order, and each code fills its
		/// own field. A field the sender leaves out keeps its default: 0, false, or a null
		/// RoomName.
		/// </summary>
		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0: RoomId = reader.ReadPackInt32(); break;
				case 1: Floor = reader.ReadPackInt32(); break;
				case 2: Number = reader.ReadPackInt32(); break;
				case 3: EntranceRoom = reader.ReadBool(); break;
				case 4: RoomGrade = reader.ReadByte(); break;
				case 5: RoomName = reader.ReadString(); break;
				case 6: FloorTypeId = reader.ReadPackInt32(); break;
				case 7: WallTypeId = reader.ReadPackInt32(); break;
				case 8: CeilingTypeId = reader.ReadPackInt32(); break;
				case 9: LandscapeTypeId = reader.ReadPackInt32(); break;
				case 10: BgmId = reader.ReadPackInt32(); break;
				// Both flag sets travel as one byte and are cast back to their enums; every bit
				// defined in either enum fits in that byte.
				case 11: EnterFlag = (HousingEnterFlag)reader.ReadByte(); break;
				case 12: UnlockRoomSizeFlag = (HousingRoomSizeFlag)reader.ReadByte(); break;
				case 13: RoomPoint = reader.ReadPackInt32(); break;
				// An unknown code has its value skipped, so the loop stays aligned with the next
				// code.
				default: reader.SkipParameter(); break;
				}
			}
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(RequestCode.Parameter);
			// Must equal the number of code and value pairs written below; adding a field means
			// raising this count to match.
			writer.WriteParameterCount(14);
			writer.WriteParameterCode(0); writer.WritePackInt32(RoomId);
			writer.WriteParameterCode(1); writer.WritePackInt32(Floor);
			writer.WriteParameterCode(2); writer.WritePackInt32(Number);
			writer.WriteParameterCode(3); writer.WriteBool(EntranceRoom);
			writer.WriteParameterCode(4); writer.WriteByte(RoomGrade);
			writer.WriteParameterCode(5); writer.WriteString(RoomName);
			writer.WriteParameterCode(6); writer.WritePackInt32(FloorTypeId);
			writer.WriteParameterCode(7); writer.WritePackInt32(WallTypeId);
			writer.WriteParameterCode(8); writer.WritePackInt32(CeilingTypeId);
			writer.WriteParameterCode(9); writer.WritePackInt32(LandscapeTypeId);
			writer.WriteParameterCode(10); writer.WritePackInt32(BgmId);
			writer.WriteParameterCode(11); writer.WriteByte((byte)EnterFlag);
			writer.WriteParameterCode(12); writer.WriteByte((byte)UnlockRoomSizeFlag);
			writer.WriteParameterCode(13); writer.WritePackInt32(RoomPoint);
		}
	}
}
