using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The object tables of the present map: its triggers (map/&lt;mapId&gt;/trigger, none when the
	/// map has no table) and the action events and ambients that triggers refer to.
	/// </summary>
	public class MapObjectResource
	{
		public MasterMapTriggerData masterTriggerData = new MasterMapTriggerData();
		public MasterMapActionEventData masterActionEventData = new MasterMapActionEventData();
		public MasterMapAmbientData masterAmbientData = new MasterMapAmbientData();

		public void Load(int mapId, MasterDatas masterDatas)
		{
			masterTriggerData.Load(Resources.Load("map/" + mapId + "/trigger"));
			if (masterDatas != null)
			{
				masterActionEventData = masterDatas.masterMapActionEventData;
				masterAmbientData = masterDatas.masterMapAmbientData;
			}
		}

		public void Unload()
		{
			masterTriggerData.Unload();
		}
	
		/// <summary>
		/// The gimmicks the map's blocks carry (map/&lt;mapId&gt;/gimmick).
		/// </summary>
		public MasterMapGimmickData masterGimmickData = new MasterMapGimmickData();

		public void LoadGimmicks(int mapId)
		{
			masterGimmickData.Load(Resources.Load("map/" + mapId + "/gimmick"));
		}
	}
}
