// Stand-in of the Unity engine, written from the callers in src/: Shader and Material. A material keeps the
// property values set on it (by name or id) so that they read back; nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Shader : Object
	{
		static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		/// <summary>Stand-in: every shader name is known and supported.</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			if (!s_shaders.TryGetValue(name, out Shader s) || !s) s_shaders[name] = s = new Shader { name = name };
			return s;
		}

		public bool isSupported => true;
		public int maximumLOD { get; set; } = -1;

		public static int PropertyToID(string name)
		{
			lock (s_ids)
			{
				if (!s_ids.TryGetValue(name, out int id)) s_ids[name] = id = s_ids.Count + 1;
				return id;
			}
		}
	}

	public partial class Material : Object
	{
		Dictionary<int, object> m_values = new Dictionary<int, object>();
		HashSet<string> m_keywords = new HashSet<string>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			renderQueue = source.renderQueue;
			CopyPropertiesFromMaterial(source);
		}

		internal override Object CloneAsset()
		{
			var m = (Material)base.CloneAsset();
			m.m_values = new Dictionary<int, object>(m_values);
			m.m_keywords = new HashSet<string>(m_keywords);
			return m;
		}

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public string[] shaderKeywords { get => new List<string>(m_keywords).ToArray(); set => m_keywords = new HashSet<string>(value ?? new string[0]); }

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			foreach (var kv in mat.m_values) m_values[kv.Key] = kv.Value;
			m_keywords = new HashSet<string>(mat.m_keywords);
		}

		/// <summary>
		/// True here only once a value has been set under that name or id, while Unity answers
		/// whether the material's shader declares the property.
		/// </summary>
		public bool HasProperty(string name) => m_values.ContainsKey(Shader.PropertyToID(name));
		public bool HasProperty(int nameID) => m_values.ContainsKey(nameID);
		public void EnableKeyword(string keyword) => m_keywords.Add(keyword);
		public void DisableKeyword(string keyword) => m_keywords.Remove(keyword);
		public bool IsKeywordEnabled(string keyword) => m_keywords.Contains(keyword);

		/// <summary>
		/// A property never set reads back as the type's default here (an all-zero colour, 0,
		/// null), while Unity returns the shader's default for a property the shader declares.
		/// </summary>
		T Get<T>(int id) => m_values.TryGetValue(id, out object v) && v is T t ? t : default(T);

		public void SetColor(string name, Color value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetColor(int nameID, Color value) => m_values[nameID] = value;
		public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
		public Color GetColor(int nameID) => Get<Color>(nameID);
		public void SetFloat(string name, float value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int nameID, float value) => m_values[nameID] = value;
		public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
		public float GetFloat(int nameID) => Get<float>(nameID);
		public void SetInt(string name, int value) => SetFloat(name, value);
		public void SetInt(int nameID, int value) => SetFloat(nameID, value);
		public int GetInt(string name) => (int)GetFloat(name);
		public int GetInt(int nameID) => (int)GetFloat(nameID);
		public void SetVector(string name, Vector4 value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetVector(int nameID, Vector4 value) => m_values[nameID] = value;
		public Vector4 GetVector(string name) => Get<Vector4>(Shader.PropertyToID(name));
		public Vector4 GetVector(int nameID) => Get<Vector4>(nameID);
		public void SetMatrix(string name, Matrix4x4 value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetMatrix(int nameID, Matrix4x4 value) => m_values[nameID] = value;
		public Matrix4x4 GetMatrix(string name) => Get<Matrix4x4>(Shader.PropertyToID(name));
		public void SetTexture(string name, Texture value) => m_values[Shader.PropertyToID(name)] = value;
		public void SetTexture(int nameID, Texture value) => m_values[nameID] = value;
		public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
		public Texture GetTexture(int nameID) => Get<Texture>(nameID);
		/// <summary>
		/// Always true and has no effect here, while Unity activates the pass for rendering and
		/// returns false when it cannot.
		/// </summary>
		public bool SetPass(int pass) => true;
		/// <summary>
		/// Fixed at 1 here, while Unity gives the number of passes in the shader.
		/// </summary>
		public int passCount => 1;
	}
}
