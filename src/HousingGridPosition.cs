namespace Briletro
{
	/// <summary>
	/// A cell of a room's grid (X, Z across the floor, Y up), or, made from a room size or
	/// grade, the number of cells of the room on each axis.
	/// </summary>
	public class HousingGridPosition
	{
		public int X;
		public int Y;
		public int Z;

		public HousingGridPosition()
		{
		}

		public HousingGridPosition(int x, int y, int z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public HousingGridPosition(HousingRoomSizeFlag roomSize)
		{
			HousingUtility.GetRoomGridSize(roomSize, out X, out Y, out Z);
		}

		public HousingGridPosition(byte roomGrade)
			: this(HousingUtility.HousingRoomGradeToSizeFlag(roomGrade))
		{
		}
	}
}
