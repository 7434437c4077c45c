// Stand-in of the Unity engine, written from the callers in src/ (InputManager, DeviceInfo, UrlConnection): the
// gyroscope (there is none; it keeps its switch), SystemInfo.operatingSystem and WWWForm.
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

	public static partial class SystemInfo
	{
		//! The machine's system; a test may set an Android one ("Android OS 10 / API-29 ...").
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
}
