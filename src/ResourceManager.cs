using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>リソース読み込み完了時に呼ばれるコールバック</summary>
	public delegate void ResourceLoadCallback(object param, Object res, Result result);

	//===============================================================
	//! リソース管理.
	//! Resources are read by the engine's Resources.Load, named by their path below the Resources
	//! folder ("scripts/boot.lua", or Unity style without the extension). One entry is shared per name and reference counted: each Load adds a reference,
	//! each Unload drops one, and the entry is released with its last reference. A load finishes,
	//! and its callback runs, in the next Update, never inside Load, so callers can keep the
	//! returned handle before their callback sees it.
	//===============================================================
	public static class ResourceManager
	{
		private class Resource : IResource
		{
			public string name;
			public bool ready;
			public Object asset;
			public int refCount;

			public bool IsReady() { return ready; }
			public Object GetResource() { return asset; }
			public Object[] GetAllAsset() { return (asset != null) ? new Object[] { asset } : new Object[0]; }
			public int GetRefCount() { return refCount; }
			public int AddRef() { return ++refCount; }
			public int DecRef() { return --refCount; }
		}

		private class Request
		{
			public Resource resource;
			public ResourceLoadCallback callback;
		}

		private static Dictionary<string, Resource> _resources;
		private static List<Request> _requests;
		private static List<IResource> _unloads;

		//-----------------------------------------------------------
		/// @name 初期化・終了
		//-----------------------------------------------------------
		public static void Initialize()
		{
			_resources = new Dictionary<string, Resource>();
			_requests = new List<Request>();
			_unloads = new List<IResource>();
		}

		public static void Terminate()
		{
			// Pending callbacks are dropped; every entry goes whatever its count.
			_requests.Clear();
			_unloads.Clear();
			foreach (var r in _resources.Values) {
				r.refCount = 0;
				r.asset = null;
			}
			_resources.Clear();
		}

		//! @brief 処理更新. Runs the deferred unloads, then finishes the loads requested since the last call.
		public static void Update()
		{
			if (_unloads.Count > 0) {
				var unloads = _unloads.ToArray();
				_unloads.Clear();
				foreach (var r in unloads) {
					UnloadImmidiate(r);
				}
			}

			if (_requests.Count > 0) {
				var requests = _requests.ToArray();
				_requests.Clear();
				foreach (var request in requests) {
					var r = request.resource;
					// A handle released before its load finished gets no callback.
					if (r.refCount < 1) {
						continue;
					}
					if (!r.ready) {
						r.asset = Resources.Load(r.name);
						r.ready = true;
					}
					if (request.callback != null) {
						request.callback(null, r.asset, new Result((r.asset != null) ? ResultCode.Success : ResultCode.Failed));
					}
				}
			}
		}

		//-----------------------------------------------------------
		/// @name 読み込み・解放
		//-----------------------------------------------------------
		public static IResource Load(string filename)
		{
			return Load(filename, false, null);
		}

		public static IResource Load(string filename, ResourceLoadCallback callback)
		{
			return Load(filename, false, callback);
		}

		//! @param allAssets true: the caller reads the handle through GetAllAsset.
		public static IResource Load(string filename, bool allAssets, ResourceLoadCallback callback)
		{
			Resource r;
			if (!_resources.TryGetValue(filename, out r)) {
				r = new Resource();
				r.name = filename;
				_resources.Add(filename, r);
			}
			r.AddRef();

			var request = new Request();
			request.resource = r;
			request.callback = callback;
			_requests.Add(request);
			return r;
		}

		//! @brief サウンドの読み込み. Sound files are resources like any other; nothing sounds here.
		public static IResource LoadSound(string filename)
		{
			return Load(filename, false, null);
		}

		//! @brief 解放. The reference is dropped in the next Update.
		public static void Unload(IResource res)
		{
			if (res != null) {
				_unloads.Add(res);
			}
		}

		//! @brief 即時解放. A null handle is ignored.
		public static void UnloadImmidiate(IResource res)
		{
			var r = res as Resource;
			if (r == null || r.refCount < 1) {
				return;
			}
			if (r.DecRef() < 1) {
				if (r.asset != null) {
					Resources.UnloadAsset(r.asset);
				}
				r.asset = null;
				Resource current;
				if (_resources.TryGetValue(r.name, out current) && current == r) {
					_resources.Remove(r.name);
				}
			}
		}
	}
}
