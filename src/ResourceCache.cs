using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// Loaded resources kept by name so later loads of the same file reuse them (a character
	/// loader's enemy cache, a screen's cache). The cache holds the reference it was given; Clear
	/// gives them all back to the ResourceManager.
	/// </summary>
	public class ResourceCache
	{
		private Dictionary<string, IResource> _resources = new Dictionary<string, IResource>();

		/// <summary>
		/// A name already held keeps its first resource, and the second reference is given back.
		/// </summary>
		public void Add(string name, IResource resource)
		{
			if (resource == null) {
				return;
			}
			IResource current;
			if (_resources.TryGetValue(name, out current)) {
				if (current != resource) {
					ResourceManager.Unload(resource);
				}
				return;
			}
			_resources.Add(name, resource);
		}

		/// <summary>
		/// The cached resource, or null.
		/// </summary>
		public IResource Get(string name)
		{
			IResource resource;
			return _resources.TryGetValue(name, out resource) ? resource : null;
		}

		public int GetCount()
		{
			return _resources.Count;
		}

		public void Clear()
		{
			foreach (IResource resource in _resources.Values) {
				ResourceManager.Unload(resource);
			}
			_resources.Clear();
		}
	}
}
