namespace Briletro
{
	/// <summary>
	/// The settings of one room that the room book edits: its grade, name and BGM.
	/// </summary>
	public class RoomingEditData
	{
		public byte Grade;
		public string Name;
		public int BgmId;

		public RoomingEditData(HousingEditRoomParameter room)
		{
			Grade = room.RoomGrade;
			Name = room.RoomName;
			BgmId = room.BgmId;
		}
	}
}
