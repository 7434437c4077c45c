/*
 * Loads the prefabs for a housing room's wall, ceiling, floor and landscape, keeping one loader
 * slot per part type. Each public load method looks up the part's model name in master data,
 * appends it to a folder path and hands it to Load, which drops any pending loader in that slot
 * and starts a new one. Update must be called every frame: it polls each slot, and when a loader
 * finishes, the container instantiates the loaded prefab, passes the new instance to the caller's
 * callback, and the slot is cleared. isLoading stays true while any slot is still filled.
 */
using UnityEngine;

namespace Briletro
{
	/**
	 * @brief		ハウジングルーム用のリソースコンポーネント
	 */
	public class HousingRoomResources
	{
		public delegate void LoadCallback(GameObject prefab);

		/**
		 * @breif	種別ごとのコンテナ
		 */
		private enum PartsType
		{
			Wall = 0,
			Ceiling,
			Floor,
			Landscape,
			
			Max
		}

		/// <summary>
		/// One slot per PartsType, indexed by its int value, so Max sizes the array to four; a
		/// non-null slot means a load for that part is still pending.
		/// </summary>
		private LoaderContainer[] _arrayLoader = new LoaderContainer[(int)PartsType.Max];

		/**
		 * @brief		コンストラクタ
		 */
		public HousingRoomResources()
		{
		}
		
		/**
		 * @brief		ロード中か？
		 * @return		true ロード中
		 */
		public bool isLoading
		{
			get
			{
				// Returns true as soon as any slot is filled; slots are only emptied in Update
				// after the callback has run.
				for(int i=0; i<_arrayLoader.Length; ++i)
				{
					if(_arrayLoader[i] != null)
					{
						return true;
					}
				}
				return false;
			}
		}

		/**
		 * @brief 壁をロードする
		 */
		public void LoadWall(int wall_id, LoadCallback load_callback)
		{
			string s = "models/housing/room_wall/";
			
			HousingRoomModelData data = GlobalData.masterHousingRoomData.GetPartsById(HousingRoomPartsType.Wall, wall_id);
			// An id missing from master data gives an empty name, so the path is just the folder
			// prefix and the load still goes ahead.
			string name = data != null ? data.modelName : string.Empty;
			
			Load (PartsType.Wall, s+name, load_callback);
		}
		
		/**
		 * @brief 床をロードする
		 */
		public void LoadFloor(int floor_id, LoadCallback load_callback)
		{
			string s = "models/housing/room_floor/";
			
			HousingRoomModelData data = GlobalData.masterHousingRoomData.GetPartsById(HousingRoomPartsType.Floor, floor_id);
			string name = data != null ? data.modelName : string.Empty;
			
			Load (PartsType.Floor, s+name, load_callback);
		}

		/**
		 * @brief 天井をロードする
		 */
		public void LoadCeiling(int ceiling_id, LoadCallback load_callback)
		{
			string s = "models/housing/room_ceiling/";
			
			HousingRoomModelData data = GlobalData.masterHousingRoomData.GetPartsById(HousingRoomPartsType.Ceiling, ceiling_id);
			string name = data != null ? data.modelName : string.Empty;
			
			Load (PartsType.Ceiling, s+name, load_callback);
		}
		
		/**
		 * @brief 景色をロードする
		 */
		public void LoadLandscape(int landscape_id, LoadCallback load_callback)
		{
			string s = "models/housing/room_landscape/";
			
			HousingRoomModelData data = GlobalData.masterHousingRoomData.GetPartsById(HousingRoomPartsType.Landscape, landscape_id);
			string name = data != null ? data.modelName : string.Empty;
			
			Load (PartsType.Landscape, s+name, load_callback);
		}
		
#region Main
		/**
		 * @brief		ロード開始
		 * @param[in]	path ロードするアセットのパス
		 */
		private void Load(PartsType type, string path, LoadCallback load_callback)
		{
			// Only one load per part type can be pending: an older one in the same slot is
			// destroyed first, which nulls its callback so it never fires.
			LoaderContainer container = new LoaderContainer(path, load_callback);

			int index = (int)type;
			if(_arrayLoader[index] != null)
			{
				_arrayLoader[index].Destroy();
			}
			_arrayLoader[index] = container;
			container.StartLoad();
		}

		/**
		 * @brief		毎フレームの更新
		 */
		public void Update()
		{
			for(int i=0; i<_arrayLoader.Length; ++i)
			{
				LoaderContainer container = _arrayLoader[i];
				if(container == null)
				{
					continue;
				}

				// The container's Update runs before the finish check, so on the frame a wall load
				// finishes the instance is created, the callback fires, and then the slot is
				// emptied.
				container.Update();

				if(container.isFinish)
				{
					container.Destroy();
					container = null;
					_arrayLoader[i] = null;
				}
			}
		}


		/**
		 * @brief		ローダーコンテナ
		 * @details		ロード時の情報を保持する
		 */
		private class LoaderContainer
		{
			private HousingResourceLoader _Loader = null;
			private LoadCallback _Callback = null;

			/**
			 * @brief コンストラクタ
			 */
			public LoaderContainer(string path, LoadCallback callback)
			{
				_Callback = callback;
				_Loader = new HousingResourceLoader(0, path);
			}

			/**
			 * @brief		完了通知
			 * @retval		true 完了
			 */
			public bool isFinish
			{
				get {
					// Also true after Destroy, when the loader has been dropped.
					return _Loader == null || _Loader.isLoadFinish;
				}
			}
			
			/**
			 * @brief		ロード開始
			 */
			public void StartLoad()
			{
				if(_Loader != null)
				{
					_Loader.StartLoad();
				}
			}

			/**
			 * @brief		更新
			 */
			public void Update()
			{
				if(_Loader == null)
				{
					return;
				}

				if(!_Loader.isLoadFinish)
				{
					return;
				}

				// The loaded prefab is copied with Instantiate, so each callback receives its own
				// new scene object.
				GameObject go = Object.Instantiate(_Loader.loadPrefab) as GameObject;
				_Callback(go);
			}
						
			/**
			 * @brief		破棄
			 */
			public void Destroy()
			{
				// After this, Update returns early and isFinish reports true.
				_Loader = null;
				_Callback = null;
			}
		}
		#endregion
	}
}
