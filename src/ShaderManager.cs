/*
 * Finds shaders by name among the assets of one resource loaded through ResourceManager. It falls
 * back to Shader.Find when that resource is absent, not ready or lacks the name.
 */
namespace Briletro {
	using UnityEngine;

	public static class ShaderManager {
		private static IResource _resource;

		public static void Initialize() {
		}

		public static void Terminate() {
			ResourceManager.UnloadImmidiate(_resource);
			_resource = null;
		}

		public static void LoadRequest(string filename) {
			_resource = ResourceManager.Load(filename, true, delegate (object param, Object res, Result result) {
			});
		}

		public static Shader Find(string name) {
			if (_resource != null && _resource.IsReady()) {
				// Scans every asset on each call, and casts the first asset whose name matches to
				// Shader.
				foreach (Object asset in _resource.GetAllAsset()) {
					if (asset.name == name) {
						return (Shader)asset;
					}
				}
			}
			
			return Shader.Find(name);
		}

		public static bool IsReady() {
			return _resource.IsReady();
		}
	}
}
