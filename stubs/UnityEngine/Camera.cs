// Stand-in of the Unity engine, written from the callers in src/: Camera and Ray. The projection math (world to
// screen and back) is computed for real from the camera's transform and lens; nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[System.Flags]
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public partial struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
		public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// Full screen or target size, with rect ignored; in Unity these are the size of the
		/// camera's pixel rect.
		/// </summary>
		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect => pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera[] allCameras => Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o);

		float HalfHeightAt(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		/// <summary>Viewport point (0..1 across the view, z = distance along the view) of a world point.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hh = HalfHeightAt(l.z);
			if (hh == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(0.5f + l.x / (hh * aspect) * 0.5f, 0.5f + l.y / hh * 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeightAt(position.z);
			var l = new Vector3((position.x - 0.5f) * 2f * hh * aspect, (position.y - 0.5f) * 2f * hh, position.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) =>
			ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);

		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				Vector3 o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
				return new Ray(o, transform.forward);
			}
			Vector3 p = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, p - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix;

		public void Render() {}
	}
}
