namespace Briletro
{
	/// <summary>
	/// The wall of a room a portal stands on, as the index of the next room on that side; the
	/// portal block of side n has object id n + 1.
	/// </summary>
	public enum NextRoomNumber
	{
		East = 0,
		West = 1,
		South = 2,
		North = 3,
	}
}
