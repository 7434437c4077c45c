// Engine members that the start branch needs before the engine stand-in has them (written from the
// callers in src/: InputManager, DeviceInfo, UrlConnection, MaterialPropertyEditor).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>The gyroscope: there is none, it only keeps its switch.</summary>
	public partial class Gyroscope
	{
		public bool enabled { get; set; }
	}

	public static partial class Input
	{
		static readonly Gyroscope s_gyro = new Gyroscope();
		public static Gyroscope gyro => s_gyro;
	}

	/// <summary>The device: the machine the player runs on.</summary>
	public static partial class SystemInfo
	{
		public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
	}

	/// <summary>Form fields for an HTTP POST, encoded as application/x-www-form-urlencoded in data.</summary>
	public partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in m_fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append("=").Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	/// <summary>Per-renderer property values over the shared material; values set read back.</summary>
	public sealed partial class MaterialPropertyBlock
	{
		internal readonly Dictionary<int, object> m_blockValues = new Dictionary<int, object>();

		public void SetColor(int nameID, Color value) { m_blockValues[nameID] = value; }
		public Color GetColor(int nameID) => m_blockValues.TryGetValue(nameID, out object v) && v is Color c ? c : default(Color);
		public void SetTexture(int nameID, Texture value) { m_blockValues[nameID] = value; }
		public void SetVector(int nameID, Vector4 value) { m_blockValues[nameID] = value; }
	}

	public partial class Renderer : Component
	{
		readonly MaterialPropertyBlock m_propertyBlock = new MaterialPropertyBlock();

		/// <summary>Copies the renderer's block into properties.</summary>
		public void GetPropertyBlock(MaterialPropertyBlock properties)
		{
			properties.m_blockValues.Clear();
			foreach (var v in m_propertyBlock.m_blockValues) properties.m_blockValues[v.Key] = v.Value;
		}

		/// <summary>Keeps a copy of properties as the renderer's block.</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			m_propertyBlock.m_blockValues.Clear();
			foreach (var v in properties.m_blockValues) m_propertyBlock.m_blockValues[v.Key] = v.Value;
		}
	}
}
