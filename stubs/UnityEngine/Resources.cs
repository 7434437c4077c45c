// Stand-in of the Unity engine, written from the callers in src/: Resources and TextAsset. Resources ship as
// plain files under a folder (Resources.root): Load("a/b") reads a/b.* from it; text and binary files come back
// as TextAsset, images as Texture2D, prefab files (blank placeholders of models) as an empty GameObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly byte[] m_bytes;

		public TextAsset() : this("") {}
		public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		/// <summary>Stand-in: a text asset over raw file bytes.</summary>
		public TextAsset(byte[] bytes) { m_bytes = bytes ?? new byte[0]; }

		public byte[] bytes => (byte[])m_bytes.Clone();
		public string text
		{
			get
			{
				int bom = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, bom, m_bytes.Length - bom);
			}
		}
		public override string ToString() => text;
	}

	public static partial class Resources
	{
		static string s_root;

		/// <summary>
		/// The folder the resources are read from: $BRILETRO_RESOURCES, else the first "Resources" folder found
		/// beside the program or in a parent's src/ folder. The host may set it.
		/// </summary>
		public static string root
		{
			get
			{
				if (s_root != null) return s_root;
				string env = Environment.GetEnvironmentVariable("BRILETRO_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return s_root = env;
				for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
				{
					foreach (string candidate in new[] { Path.Combine(dir.FullName, "Resources"), Path.Combine(dir.FullName, "src", "Resources") })
						if (Directory.Exists(candidate)) return s_root = candidate;
				}
				return s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
			}
			set => s_root = value;
		}

		static readonly HashSet<string> s_images = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".png", ".jpg", ".jpeg", ".tga" };

		static string FindFile(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) return f;
			return null;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path);
			if (file == null) return null;
			Object asset;
			if (s_images.Contains(Path.GetExtension(file))) asset = new Texture2D(2, 2);
			else if (Path.GetExtension(file) == ".prefab") asset = PrefabAsset();
			else asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>A prefab file stands for missing art: an empty GameObject asset, outside the scene until instantiated.</summary>
		static GameObject PrefabAsset()
		{
			var go = new GameObject();
			GameObject.s_all.Remove(go);
			return go;
		}

		public static void UnloadAsset(Object assetToUnload) {}
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
