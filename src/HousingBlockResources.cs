using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The models of the blocks of a room, one load per object id
	/// (models/housing/object/&lt;id&gt;): LoadBlock starts one, Update runs until all have
	/// finished, GetPrefab hands out a finished model (null while loading or without art).
	/// </summary>
	public class HousingBlockResources
	{
		MasterDatas _masterDatas;
		List<HousingResourceLoader> _loaders = new List<HousingResourceLoader>();

		public void Init(MasterDatas masterDatas)
		{
			_masterDatas = masterDatas;
		}

		/// <summary>
		/// True while a model is still loading.
		/// </summary>
		public bool isLoading
		{
			get
			{
				foreach (HousingResourceLoader loader in _loaders)
				{
					if (!loader.isLoadFinish)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Starts the model of objectId unless it is loaded or loading already.
		/// </summary>
		public void LoadBlock(int objectId)
		{
			if (Find(objectId) != null)
			{
				return;
			}
			HousingResourceLoader loader = new HousingResourceLoader(objectId, "models/housing/object/" + objectId);
			_loaders.Add(loader);
			loader.StartLoad();
		}

		/// <summary>
		/// Loads finish through the resource manager's own update; nothing more is needed here.
		/// </summary>
		public void Update()
		{
		}

		public bool IsLoaded(int objectId)
		{
			HousingResourceLoader loader = Find(objectId);
			return loader != null && loader.isLoadFinish;
		}

		public GameObject GetPrefab(int objectId)
		{
			HousingResourceLoader loader = Find(objectId);
			return loader != null ? loader.loadPrefab : null;
		}

		public void Destroy()
		{
			_loaders.Clear();
		}

		HousingResourceLoader Find(int objectId)
		{
			return _loaders.Find(l => l.id == objectId);
		}
	}
}
