namespace Briletro
{
	/// <summary>
	/// One map of the route table with its links to the maps reachable from it.
	/// </summary>
	public class RoutePoint
	{
		public int mapID;

		public RouteParameter[] next;
	}
}
