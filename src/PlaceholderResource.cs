using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Stands for a model file whose art is missing: a blank model (Model.CreatePlaceholder) under
	/// the file's name, ready at once. It holds no reference in the ResourceManager.
	/// </summary>
	public class PlaceholderResource : IResource
	{
		private GameObject _asset;
		private int _refCount = 1;

		public PlaceholderResource(string filename)
		{
			_asset = Model.CreatePlaceholder(System.IO.Path.GetFileName(filename));
			_asset.SetActive(false);
		}

		public bool IsReady() { return true; }
		public Object GetResource() { return _asset; }
		public Object[] GetAllAsset() { return new Object[] { _asset }; }
		public int GetRefCount() { return _refCount; }
		public int AddRef() { return ++_refCount; }
		public int DecRef() { return --_refCount; }
	}
}
