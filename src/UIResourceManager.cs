/*
 * Caches loaded resources by path and evicts the least recently used one. On a hit, startLoading
 * moves the path to the end of order. On a miss it evicts order[0] once the count reaches
 * capacity, then loads. release drops the reference and removes the path from both collections,
 * which keeps them in step.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// 画面が読み込む画像(アイコンなど)をパスごとに持つ. 同じパスは読み込み済みのものを返し,
	/// 数が上限を越えたら一番古く使ったものを手放す.
	/// </summary>
	public class UIResourceManager
	{
		private int capacity;
		//! 使った順(末尾が最新).
		private List<string> order = new List<string>();
		private Dictionary<string, IResource> resources = new Dictionary<string, IResource>();

		public UIResourceManager(int _capacity)
		{
			capacity = _capacity;
		}

		//! 読み込みを始める. 結果はIResource.IsReadyで待つ.
		public IResource startLoading(string path)
		{
			IResource resource;
			if (resources.TryGetValue(path, out resource)) {
				order.Remove(path);
				order.Add(path);
				return resource;
			}
			// With capacity 3 and A, B, C held, loading D releases A first. The Count > 0 check
			// keeps a capacity of 0 or less from indexing an empty list.
			if (order.Count >= capacity && order.Count > 0) {
				release(order[0]);
			}
			resource = ResourceManager.Load(path);
			resources.Add(path, resource);
			order.Add(path);
			return resource;
		}

		//! 全て手放す.
		public void deleteAll()
		{
			while (order.Count > 0) {
				release(order[0]);
			}
		}

		private void release(string path)
		{
			IResource resource = resources[path];
			if (resource != null) {
				resource.DecRef();
			}
			resources.Remove(path);
			order.Remove(path);
		}
	}
}
