// Stand-in of the Unity engine, written from the callers in src/: AssetBundle. A bundle is a folder on disk (or a
// file whose folder of the same name without extension holds the assets); assets load as Resources does.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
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
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}
