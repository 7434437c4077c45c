using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The shell of a room of one size: its floor, wall, ceiling and landscape models, loaded
	/// through HousingRoomResources (ChangeAll, then LoadUpdate until isLoading is false). While
	/// the room is edited the ceiling is hidden so the room can be seen from above; walking
	/// through it, the room is whole.
	/// </summary>
	public class HousingRoom
	{
		public HousingRoomSizeFlag roomSize;

		public GameObject floor;
		public GameObject wall;
		public GameObject ceiling;
		public GameObject landscape;

		//! 編集表示中か
		public bool isEditView;

		HousingRoomResources _resources = new HousingRoomResources();

		public HousingRoom(HousingRoomSizeFlag roomSize)
		{
			this.roomSize = roomSize;
		}

		public bool isLoading
		{
			get { return _resources.isLoading; }
		}

		/// <summary>
		/// Loads all four parts of roomId; each replaces the part before it when it arrives.
		/// </summary>
		public void ChangeAll(HousingRoomId roomId, MasterDatas masterDatas)
		{
			_resources.LoadFloor(roomId.floorId, go => floor = Replace(floor, go));
			_resources.LoadWall(roomId.wallId, go => wall = Replace(wall, go));
			_resources.LoadCeiling(roomId.ceilingId, go => { ceiling = Replace(ceiling, go); ApplyView(); });
			_resources.LoadLandscape(roomId.landscapeId, go => landscape = Replace(landscape, go));
		}

		public void LoadUpdate()
		{
			_resources.Update();
		}

		public void OnChangeEdit()
		{
			isEditView = true;
			ApplyView();
		}

		public void OnChangeWalkThrough()
		{
			isEditView = false;
			ApplyView();
		}

		public void Destroy()
		{
			floor = Replace(floor, null);
			wall = Replace(wall, null);
			ceiling = Replace(ceiling, null);
			landscape = Replace(landscape, null);
		}

		void ApplyView()
		{
			if (ceiling != null)
			{
				ceiling.SetActive(!isEditView);
			}
		}

		static GameObject Replace(GameObject old, GameObject next)
		{
			if (old != null)
			{
				Object.Destroy(old);
			}
			return next;
		}
	}
}
