namespace Briletro
{
	/// <summary>
	/// The model ids of a room's floor, wall, ceiling and landscape (the room master's parts).
	/// </summary>
	public class HousingRoomId
	{
		public int floorId;
		public int wallId;
		public int ceilingId;
		public int landscapeId;
	}
}
