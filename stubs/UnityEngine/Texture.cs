// Stand-in of the Unity engine, written from the callers in src/: textures. They hold their size and settings;
// Texture2D keeps its pixels in memory. Nothing is drawn.
using System;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, Default = 7, RHalf = 15, RFloat = 14 }

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public partial class Texture2D : Texture
	{
		Color[] m_pixels;
		static Texture2D s_white;

		/// <summary>A 4x4 white texture, as Unity's.</summary>
		public static Texture2D whiteTexture
		{
			get
			{
				if (s_white == null)
				{
					s_white = new Texture2D(4, 4);
					for (int i = 0; i < s_white.m_pixels.Length; i++) s_white.m_pixels[i] = Color.white;
				}
				return s_white;
			}
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) {}
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) {}
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			m_pixels = new Color[Math.Max(0, width * height)];
		}

		public TextureFormat format { get; private set; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return m_pixels.Length > 0 ? m_pixels[y * width + x] : Color.clear;
		}
		public void Apply() {}
		public void Apply(bool updateMipmaps) {}
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) {}
	}

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) {}
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public static RenderTexture active { get; set; }

		public bool Create() => true;
		public void Release() {}
		public bool IsCreated() => true;
		public void MarkRestoreExpected() {}

		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
		public static void ReleaseTemporary(RenderTexture temp) { if (temp) Object.DestroyImmediate(temp); }
	}
}
