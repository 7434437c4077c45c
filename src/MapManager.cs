namespace Briletro
{
	/// <summary>
	/// The map the field shows: its id, its master record and the sound of steps on its ground.
	/// There is one (GetInstance); the field loads each map through Load and drops it with Unload.
	/// </summary>
	public class MapManager
	{
		static MapManager instance;

		public static MapManager GetInstance()
		{
			if (instance == null)
			{
				instance = new MapManager();
			}
			return instance;
		}

		//! 現在のマップID (0: マップ無し)
		public int mapId;

		//! 現在のマップのマスタ (マスタに無いマップはnull)
		public MapData mapData;

		//! 足音のアンビエントキューID
		public int footAmbientId;

		/// <summary>
		/// Makes mapId the present map and looks up its record; false when the master has none.
		/// </summary>
		public bool Load(int mapId, MasterMapData masterMapData)
		{
			this.mapId = mapId;
			mapData = masterMapData.GetById(mapId);
			return mapData != null;
		}

		public void Unload()
		{
			mapId = 0;
			mapData = null;
		}
	}
}
