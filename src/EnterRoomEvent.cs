namespace Briletro
{
	/// <summary>
	/// The room the player enters in a house: the room (0), the rooms behind its four walls in
	/// NextRoomNumber order (1), the portal the player comes in by (2), whether it is a
	/// favourite (3) and how many HousingRoomDividedTransEvent packets bring its blocks (4).
	/// </summary>
	public class EnterRoomEvent : EventPacketBase
	{
		public HousingEditRoomParameter RoomData;
		public int[] NextRooms;
		public int PortalObjectId;
		public bool IsFavorited;
		public int RoomPacketNum;

		public override EventCode GetEventCode()
		{
			return EventCode.EnterRoom;
		}

		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
				case 0:
					RoomData = reader.ReadParameterPacket<HousingEditRoomParameter>();
					break;
				case 1:
					NextRooms = reader.ReadIntArray();
					break;
				case 2:
					PortalObjectId = reader.ReadPackInt32();
					break;
				case 3:
					IsFavorited = reader.ReadBool();
					break;
				case 4:
					RoomPacketNum = reader.ReadPackInt32();
					break;
				default:
					reader.SkipParameter();
					break;
				}
			}
		}
	}
}
