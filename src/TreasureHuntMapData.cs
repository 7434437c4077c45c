namespace Briletro
{
	/// <summary>
	/// A treasure map the player holds: the map item, the field map it shows (mapId) and the picture
	/// of that map (ui/108_minimap_&lt;mapImageId&gt;).
	/// </summary>
	public class TreasureHuntMapData
	{
		public long itemUniqueId;
		public int mapId;
		public int mapImageId;
	}
}
