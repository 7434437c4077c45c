// Stand-in of the Unity engine, written from the callers in src/: AssetBundle. A bundle is a folder on disk (or a
// file whose folder of the same name without extension holds the assets); assets load as Resources does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public partial class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get; internal set; } = new Object[0];
	}

	public partial class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public partial class AssetBundle : Object
	{
		string m_folder;

		static string FolderOf(string path)
		{
			if (Directory.Exists(path)) return path;
			string noExt = Path.Combine(Path.GetDirectoryName(path) ?? "", Path.GetFileNameWithoutExtension(path));
			return Directory.Exists(noExt) ? noExt : null;
		}

		public static AssetBundle LoadFromFile(string path)
		{
			string folder = FolderOf(path);
			return folder == null ? null : new AssetBundle { m_folder = folder, name = Path.GetFileName(path) };
		}
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };

		string FileOf(string name)
		{
			string direct = Path.Combine(m_folder, name);
			if (File.Exists(direct)) return direct;
			string dir = Path.GetDirectoryName(direct), stem = Path.GetFileName(direct);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		public bool Contains(string name) => FileOf(name) != null;
		public string[] GetAllAssetNames()
		{
			var names = new List<string>();
			foreach (string f in Directory.GetFiles(m_folder, "*", SearchOption.AllDirectories))
				names.Add(Path.GetRelativePath(m_folder, f).Replace('\\', '/').ToLowerInvariant());
			return names.ToArray();
		}

		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
		public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
		public Object LoadAsset(string name, Type type)
		{
			string file = FileOf(name);
			if (file == null) return null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset = ext == ".png" || ext == ".jpg" || ext == ".tga" ? new Texture2D(2, 2) : (Object)new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return type.IsInstanceOfType(asset) ? asset : null;
		}
		public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object a = LoadAsset(name, type);
			return new AssetBundleRequest { asset = a, allAssets = a != null ? new[] { a } : new Object[0] };
		}
		public Object[] LoadAllAssets()
		{
			var all = new List<Object>();
			foreach (string n in GetAllAssetNames()) { Object a = LoadAsset(n); if (a != null) all.Add(a); }
			return all.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}
