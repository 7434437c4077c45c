namespace Briletro
{
	/// <summary>
	/// A link of the route table: how the next map is reached (type), its cost, and the next map
	/// (its map ID as read, then its index in the table).
	/// </summary>
	public class RouteParameter
	{
		public enum ProcessType : byte
		{
			Walk,
		}

		public ProcessType type;

		public int cost;

		public int nextWaypointID;
	}
}
